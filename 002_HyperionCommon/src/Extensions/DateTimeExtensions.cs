using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Seconds since 1970-01-01 00:00:00 as a DateTime, so 86400 gives 1970-01-02.
        /// </summary>
        public static DateTime FromUnixTimestamp(this long seconds)
        {
            return Constants.UNIX_ZERO_TIMESTAMP.AddSeconds(seconds);
        }

        /// <summary>
        /// Formats a timestamp for messages as yyyy-MM-dd HH:mm:ss, or yyyy-MM-dd HH:mm without
        /// seconds.
        /// </summary>
        public static string Format(this DateTime timestamp, bool includeSeconds)
        {
            return TextFormatting.FormatTimestamp(timestamp, includeSeconds ? TextFormatting.DATETIME_FORMAT_YYYYMMDD_HHMMSS : TextFormatting.DATETIME_FORMAT_YYYYMMDD_HHMM);
        }
    }
}
