using System;

namespace PCAT.Core.Exceptions
{
    /// <summary>
    /// The application settings file could not be created or loaded. The message is shown to the
    /// user as it is.
    /// </summary>
    public class ApplicationSettingsException : Exception
    {
        public ApplicationSettingsException(string format, params object[] args) : base(string.Format(format, args))
        {
        }
    }
}
