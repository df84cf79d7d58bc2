/*
 * Base exception for pressure gauge failures; the comms-error and unsupported-model exceptions
 * derive from it and pass a format and arguments to the last constructor.
 */
using System;

namespace PCAT.Core.Exceptions
{
    /// <summary>
    /// A failure while talking to the pressure gauge.
    /// </summary>
    public class PressureGaugeException : Exception
    {
        /// <summary>
        /// A lone string binds here, not to the format overload, so any braces in it are kept as
        /// written.
        /// </summary>
        public PressureGaugeException(string message) : base(message)
        {
        }

        public PressureGaugeException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The text goes through string.Format, so a literal brace in format must be doubled or a
        /// FormatException is thrown.
        /// </summary>
        public PressureGaugeException(string format, params object[] args) : base(string.Format(format, args))
        {
        }
    }
}
