using System;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// Carries a warning raised while a message is processed; the message is still usable.
    /// </summary>
    public class WarningEventArgs : EventArgs
    {
        public string Message { get; protected set; }

        public WarningEventArgs(string message)
        {
            Message = message;
        }
    }
}
