using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Communications
{
    /// <summary>
    /// Implements common functionality for the concrete CommunicationsSenderBase derivations
    /// </summary>
    public abstract class CommunicationsSenderBase : ICommunicationsSender
    {
        #region ICommunicationsSender Members

        /// <summary>
        /// Send the specified message
        /// </summary>
        /// <param name="message"></param>
        public abstract void Send(PendingMessage message);

        /// <summary>
        /// Gets the communications method (sms, email, etc.) supported by this sender
        /// </summary>
        public abstract CommsType CommsType { get; }

        /// <summary>
        /// Dispose of the resources used
        /// </summary>
        public abstract void Dispose();

        #endregion

        /// <summary>
        /// Gets the ErrorInformationCollection
        /// </summary>
        public ErrorInformationCollection Errors { get; protected set; }

        /// <summary>
        /// Check to see if the class has any errors
        /// </summary>
        /// <returns></returns>
        public bool HasErrors() { return Errors.HasErrors; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public CommunicationsSenderBase()
        {
            // Created here so HasErrors and ValidateMessage never meet a null collection. Nothing
            // in this class clears it, so errors pile up across every Send on the same instance.
            Errors = new ErrorInformationCollection();
        }
        
        /// <summary>
        /// Fired when the message was sent correctly
        /// </summary>
        public event EventHandler<CommunicationsSenderSentEventArgs> MessageSent;

        /// <summary>
        /// Call this to raise the MessageSent event
        /// </summary>
        /// <param name="message"></param>
        protected virtual void OnMessageSent(PendingMessage message)
        {
            // With no subscribers the event field is null, so raising it without this check would
            // throw.
            if (MessageSent != null)
                MessageSent(this, new CommunicationsSenderSentEventArgs(message));
        }

        /// <summary>
        /// Fired when the message could not be sent
        /// </summary>
        public event EventHandler<CommunicationsSenderFailedEventArgs> MessageFailed;

        /// <summary>
        /// Call this to raise the MessageFailed event
        /// </summary>
        /// <param name="message"></param>
        protected virtual void OnMessageFailed(PendingMessage message, string reason)
        {
            if (MessageFailed != null)
                MessageFailed(this, new CommunicationsSenderFailedEventArgs(message, reason));
        }

        /// <summary>
        /// Validates that the corresponding PendingMessage
        /// is acceptable
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected virtual bool ValidateMessage(PendingMessage message)
        {
            bool isValid = true;

            // Returns at once so the address check below never dereferences a null message.
            if (message == null)
            {
                Errors.Add("message is null");
                return false;
            }

            // Only null or empty is refused; an address of spaces passes.
            if (String.IsNullOrEmpty(message.To))
            {
                Errors.Add("the message's address cannot be null or empty");
                isValid = false;
            }

            return isValid;
        }
    }
}
