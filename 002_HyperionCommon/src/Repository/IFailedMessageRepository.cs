namespace Hyperion.Common.Repository
{
    using System;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// FailedMessage entity.
    /// </summary>
    public interface IFailedMessageRepository : IRepository<FailedMessage>, IReadOnlyRepository<FailedMessage>
    {
        /// <summary>
        /// Log a failed message
        /// </summary>
        /// <param name="to">Who it is sent to</param>
        /// <param name="from">Who it is from</param>
        /// <param name="subject">Subject area</param>
        /// <param name="content">Main content</param>
        /// <param name="sentByUsername">Sent by who</param>
        /// <param name="reason">Reason for failure</param>
        /// <param name="commsType">Comms link</param>
        /// <param name="messageType">Message type</param>
        /// <param name="deviceId">Device Id</param>
        /// <param name="dmpId">Dmp id</param>
        /// <returns>Id of added item</returns>
        object Add(string to, string from, string subject, string content, 
                    string sentByUsername, string reason, CommsType commsType, MessageType messageType,
                    long deviceId, Guid dmpId);

        /// <summary>
        /// Log a failed message
        /// </summary>
        /// <param name="message">Pending message which failed.</param>
        /// <param name="reason">Reason for failure</param>
        /// <returns>Id of added item</returns>
        object Add(PendingMessage message, string reason);
    }
}
