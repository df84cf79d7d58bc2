using System.Xml.Serialization;

namespace PCAT.Settings
{
    /// <summary>
    /// Class for storing the debug specific settings
    /// </summary>
    public class DebugSettings
    {
        /// <summary>
		/// Gets or sets the flag which indicates that the sensor readings should be checked for being inside or outside the sensor thresholds
		/// </summary>
        [XmlIgnore]
        public bool CheckSensorThresholds { get; set; }

        /// <summary>
		/// Gets or sets the flag which indicates whether or not the finger print of the device should be displayed
		/// </summary>
        [XmlIgnore]
        public bool ShowFingerPrint { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugSettings"/> class.
        /// </summary>
        public DebugSettings()
        {
        }
    }
}
