/*
 * Holds the configuration read for one sensor: address, serial number, pages used and counts, plus
 * a maximum pressure whose setter replaces any value strictly between 0 and 1000 with 100.
 */
using PCAT.Core;
using PCAT.Logging;

namespace PCAT.Device
{
    public class SensorConfigurationData
    {
        private const int MAX_WRITES = 3;

        private double _maxPressure;

        public ushort Address { get; set; }
        public uint SerialNumber { get; set; }
        public double MaxPressure
        {
            get { return _maxPressure; }
            set
            {
                // Huba 660's provide a pressure of 0 - 999 mbar
                // Device sends 0.35 mbar when measuring 999, so setting max pressure to 100.
                if (value > 0 && value < 1000)
                {
                    _maxPressure = 100;
                    return;
                }

                _maxPressure = value;
            }
        }
        public int Pages { get; set; }

        public int Counts { get; set; }

        /// <summary>
        /// Writes left are MAX_WRITES minus Pages, clamped at zero: Pages 1 gives 2, and Pages 5
        /// gives 0 rather than -2.
        /// </summary>
        public int WritesRemaining { get { int writes = MAX_WRITES - Pages; return writes < 0 ? 0 : writes; } }

        public SensorConfigurationData()
        {
            Address = 0;
            SerialNumber = 0;
            // This goes through the setter; 0 is not strictly above 0, so 0 is stored rather than
            // 100.
            MaxPressure = 0.0f;
            Pages = 0;
            Counts = 0;
        }
    }
}
