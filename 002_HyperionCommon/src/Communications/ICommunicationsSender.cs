using System;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Communications
{
    /// <summary>
    /// Describes methods for sending communications to a remote device
    /// using set schedule, retry frequency and give up timeout
    /// </summary>
    public interface ICommunicationsSender : IDisposable
    {
        /// <summary>
        /// Collection of errors. Use the HasErrors() when determining the state of 
        /// the output stream
        /// </summary>
        ErrorInformationCollection Errors { get; }
        
        
        /// <summary>
        /// Returns true if there are items in the Errors collection; false otherwise
        /// </summary>
        bool HasErrors();

        /// <summary>
        /// Invoked when a message has been sent via the communications sender
        /// </summary>
        event EventHandler<CommunicationsSenderSentEventArgs> MessageSent;

        /// <summary>
        /// Invoked when then send process failed after one or more retry attempts
        /// </summary>
        event EventHandler<CommunicationsSenderFailedEventArgs> MessageFailed;


        /// <summary>
        /// Starts the process of sending a message to the specified recipients.
        /// Each of the recipients will be considered in turn
        /// </summary>
        /// <param name="message">Message to be sent</param>
        void Send(PendingMessage message);


        /// <summary>
        /// The comms type used by the comms sender
        /// </summary>
        CommsType CommsType
        {
            // Get-only in the contract, so callers cannot switch a sender to another channel. A
            // PendingMessage carries its own CommsType to compare with this value. Because the
            // interface extends IDisposable, callers own each sender and should dispose it when
            // done.
            get;
        }
    }
}
