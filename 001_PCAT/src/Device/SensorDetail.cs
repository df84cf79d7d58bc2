using System;

namespace PCAT.Device
{
    /// <summary>
    /// The calibration details one channel of the connected device reports (its calibration-info
    /// reply), with the schema name of the sensor at its address.
    /// </summary>
    public class SensorDetail
    {
        public int ChannelNumber { get; set; }
        public string Description { get; set; }
        public int Address { get; set; }
        public CalbrationStatus CalbrationStatus { get; set; }
        public DateTime Timestamp { get; set; }
        public double CountsPerMillibar { get; set; }
        public int HighCalRead { get; set; }
        public double HighPressure { get; set; }
        public int LowCalRead { get; set; }
        public double LowPressure { get; set; }
        public int TareOffset { get; set; }
        public int RawCounts { get; set; }

        public SensorDetail()
        {
            Description = string.Empty;
        }

        /// <summary>
        /// One line for the screen and the device log.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "CH={0} {1} (address {2}, 0x{2:X2}): {3}, calibrated {4:yyyy-MM-dd HH:mm:ss}, low {5} mbar = {6} counts, high {7} mbar = {8} counts, {9} counts/mbar, tare offset {10}, raw {11} counts",
                ChannelNumber, Description, Address, CalbrationStatus, Timestamp, LowPressure, LowCalRead,
                HighPressure, HighCalRead, CountsPerMillibar, TareOffset, RawCounts);
        }
    }
}
