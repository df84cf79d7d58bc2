using System;
using System.Text;

namespace Hyperion.Common.Core
{
    /// <summary>
    /// Provides a general container for returning error information.
    /// </summary>
    public class ErrorInformation
    {
        /// <summary>
        /// Gets or sets the informative message associated with the exception.
        /// This string should be formatted so as to be displayed to the user in a message box or otherwise.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the Exception object associated with the error condition.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Initializes a new instance of the ErrorInformation class.
        /// </summary>
        public ErrorInformation()
        {
            Message = string.Empty;
            Exception = null;
        }

        /// <summary>
        /// Initializes a new instance of the ErrorInformation class with a specified message.
        /// </summary>
        /// <param name="message">Error message associated with error condition.</param>
        public ErrorInformation(string message) : this()
        {
            Message = message;
        }

        /// <summary>
        /// Initializes a new instance of the ErrorInformation class with a specified message and associated exception.
        /// </summary>
        /// <param name="message">Error message associated with error condition.</param>
        /// <param name="exception">Exception associated with error condition.</param>
        public ErrorInformation(string message, Exception exception)
        {
            // This overload does not chain to the default constructor, so Message and Exception
            // hold exactly what was passed, including null.
            Message = message;
            Exception = exception;
        }

        /// <summary>
        /// Summarises the error information and returns the resulting string.
        /// </summary>
        /// <returns>String containing summarised error information.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // Message can be null when set through a constructor. Null and empty are both skipped.
            if (!string.IsNullOrEmpty(Message))
            {
                builder.AppendLine(Message);
            }

            if (Exception != null)
            {
                // Only the outer exception's message is included; inner exceptions are not walked.
                builder.AppendLine(Exception.Message);
            }

            // Each part ends with Environment.NewLine. For example, "Save failed" plus an
            // exception message "Timeout" gives "Save failed\r\nTimeout\r\n" on Windows. With
            // neither part set, the result is "".
            return builder.ToString();
        }
    }
}
