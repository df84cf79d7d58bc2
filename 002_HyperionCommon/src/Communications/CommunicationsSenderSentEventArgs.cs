using System;

using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Communications
{
    /// <summary>
    /// Raised when a pending message has been sent.
    /// </summary>
    public class CommunicationsSenderSentEventArgs : EventArgs
    {
        public PendingMessage Message { get; protected set; }

        public CommunicationsSenderSentEventArgs(PendingMessage message)
        {
            Message = message;
        }
    }
}
