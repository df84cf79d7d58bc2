// Stand-in for extension methods of the maker's Valvitix.Common library, which is not available
// here. Written from their one caller (the serial download of report files).
using System;
using System.Globalization;
using System.Text;

namespace Valvitix.Common
{
    /// <summary>
    /// Conversions used with the device's data download.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The device's date form, as in RECORD_DATE: yyyyMMdd (e.g. 20240101).
        /// </summary>
        public static string ToValvitixDateString(this DateTime date)
        {
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Decodes hex text, two digits a byte (e.g. "0A0B" gives 0x0A, 0x0B). Throws
        /// FormatException on an odd length or a character that is not a hex digit.
        /// </summary>
        public static byte[] ToByteArray(this StringBuilder hex)
        {
            string text = hex.ToString();
            if (text.Length % 2 != 0)
                throw new FormatException("Hex text has an odd length");

            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);

            return bytes;
        }
    }
}
