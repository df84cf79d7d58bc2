using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PCAT.Core;

namespace PCAT.Device
{
    /// <summary>
    /// One sensor of the sensor schema file: its bus address and the pressures used to calibrate
    /// and test it. Pressures are in millibar.
    /// </summary>
    public class SensorSchema
    {
        /// <summary>
        /// Gets or sets the sensor's bus address, as the unit reports it in ADDRESS=.
        /// </summary>
        public int Address { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the sensor's full-scale pressure.
        /// </summary>
        public int MaxPressure { get; set; }

        /// <summary>
        /// Gets or sets the sensor's own unit, used in its calibration commands and readings.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UnitOfMeasurementId UnitOfMeasurement { get; set; }

        /// <summary>
        /// Gets or sets the pressure applied for the high calibration.
        /// </summary>
        public double HighCalPressure { get; set; }

        /// <summary>
        /// Gets or sets the range the gauge pressure must lie in for a high calibration.
        /// </summary>
        public PressureRange HighCalTolerances { get; set; }

        /// <summary>
        /// Gets or sets the pressure applied for a test read.
        /// </summary>
        public double TestPressure { get; set; }

        /// <summary>
        /// Gets or sets how far the sensor's reading may lie from the gauge's in a test.
        /// </summary>
        public double ThresholdLimit { get; set; }

        /// <summary>
        /// Gets or sets the alert thresholds set in the unit for this sensor.
        /// </summary>
        public PressureRange AlertThresholds { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
