using System;


namespace Hyperion.Common.Core
{
    /// <summary>
    /// Helper class for common text formatting tasks
    /// </summary>
    public static class TextFormatting
    {
        /// <summary>
        /// Date/time format yyyy-MM-dd HH:mm:ss
        /// </summary>
        public const string DATETIME_FORMAT_YYYYMMDD_HHMMSS = "yyyy-MM-dd HH:mm:ss";
        
        
        /// <summary>
        /// Date/time format yyyy-MM-dd HH:mm
        /// </summary>
        public const string DATETIME_FORMAT_YYYYMMDD_HHMM = "yyyy-MM-dd HH:mm";


        /// <summary>
        /// Date/time format yyyy-MM-dd
        /// </summary>
        public const string DATETIME_FORMAT_YYYYMMDD = "yyyy-MM-dd";


        /// <summary>
        /// Format the date time using a specified format, supplying the default
        /// 'DATETIME_FORMAT_YYYYMMDD_HHMMSS' if the passed 'format' parameter is empty.
        /// </summary>
        /// <param name="timestamp">The timestamp to format</param>
        /// <param name="format">The format string. If empty use 'DATETIME_FORMAT_YYYYMMDD_HHMMSS</param>
        /// <returns>Text containing the date/time formatted using 'format'</returns>
        public static string FormatTimestamp(DateTime timestamp, string format = null)
        {
            var formattedTimestamp = "";
            
            // Null and empty both select the default. HH is the 24-hour clock, so 2 p.m. prints as
            // 14, and ':' becomes the current culture's time separator.
            if (string.IsNullOrEmpty(format))
            {
                formattedTimestamp = timestamp.ToString(DATETIME_FORMAT_YYYYMMDD_HHMMSS);
            }
            else
            {
                // Any standard or custom format string is passed through; an invalid one throws
                // FormatException.
                formattedTimestamp = timestamp.ToString(format);
            }

            return formattedTimestamp;
        }
    }
}
