/*
 * Holds one warning message, built as empty, from literal text, or with String.Format; ToString
 * returns the message itself.
 */
using System;

namespace Hyperion.Common.Core
{
    public class WarningInformation
    {
        public String Message { get; set; }

        public WarningInformation()
        {
            this.Message = String.Empty;
        }

        public WarningInformation(String message)
            : this()
        {
            this.Message = message;
        }

        /// <summary>
        /// Formats at construction, so ("Value {0}", 3) stores "Value 3".
        /// </summary>
        public WarningInformation(String format, params Object[] args)
            : this()
        {
            this.Message = String.Format(format, args);
        }

        public override String ToString()
        {
            return this.Message;
        }
    }
}
