namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// PendingMessage.
    /// </summary>
    public interface IPendingMessageRepository : IRepository<PendingMessage>, IReadOnlyRepository<PendingMessage>
    {
        /// <summary>
        /// Get a set of unsent messages.
        /// </summary>
        /// <param name="maxMessages">Maximum number of messages to return</param>
        /// <returns>Collection of pending messages</returns>
        IList<PendingMessage> GetPendingMessages(int maxMessages);

        /// <summary>
        /// Add a new pending message to be delivered later.
        /// </summary>
        /// <param name="to">Who it is sent to</param>
        /// <param name="from">Who it is from</param>
        /// <param name="subject">Subject</param>
        /// <param name="content">Content</param>
        /// <param name="sentByUsername">Sent by whom</param>
        /// <param name="retryCount">Number of retries</param>
        /// <param name="resendAt">When it should be resent by</param>
        /// <param name="commsType">Message link</param>
        /// <param name="messageType">Message type</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="dmpId">Dmp id</param>
        /// <param name="isStatusCommand">Is this a status command?</param>
        /// <returns>Pending message</returns>
        object Add(string to, string from, string subject, string content,
            string sentByUsername, int retryCount, DateTime resendAt, CommsType commsType, MessageType messageType,
                    long deviceId, Guid dmpId, bool isStatusCommand);

        /// <summary>
        /// Add the specified pending message
        /// </summary>
        /// <param name="pendingMessage">Pending message</param>
        /// <returns>PendingMessage Id</returns>
        object Add(PendingMessage pendingMessage);
    }
}
