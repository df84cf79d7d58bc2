using System;

namespace PCAT.Core.Extensions
{
    /// <summary>
    /// Extension methods used throughout PCAT.
    /// </summary>
    public static class CoreExtensions
    {
        /// <summary>
        /// The Unix epoch, 1970-01-01 00:00:00 UTC.
        /// </summary>
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Formats a time as the prefix of screen and device log lines, e.g.
        /// "2024-01-31 14:05:09.123".
        /// </summary>
        public static string ToLogString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Gives the display abbreviation of a unit, e.g. "mbar" for Millibar. Unknown gives an
        /// empty string.
        /// </summary>
        public static string GetAbbreviation(this UnitOfMeasurementId unitOfMeasurement)
        {
            switch (unitOfMeasurement)
            {
                case UnitOfMeasurementId.Millibar: return "mbar";
                case UnitOfMeasurementId.Bar: return "bar";
                case UnitOfMeasurementId.Psi: return "psi";
                case UnitOfMeasurementId.Kilopascal: return "kPa";
                case UnitOfMeasurementId.Megapascal: return "MPa";
                case UnitOfMeasurementId.Pascal: return "Pa";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// True for the models that can source a pressure (set-point and output control): the
        /// PACE 5000 and 6000.
        /// </summary>
        public static bool SupportsPressureControl(this PressureGaugeModel model)
        {
            return model == PressureGaugeModel.Pace5000 || model == PressureGaugeModel.Pace6000;
        }

        /// <summary>
        /// Gives the whole seconds since 1970-01-01 00:00:00 UTC. A local time is converted to UTC
        /// first.
        /// </summary>
        public static long ToUnixTime(this DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
        }

        /// <summary>
        /// Gives the UTC time of a Unix time in seconds, the inverse of ToUnixTime.
        /// </summary>
        public static DateTime ToDateTime(this uint unixTime)
        {
            return UNIX_EPOCH.AddSeconds(unixTime);
        }
    }
}
