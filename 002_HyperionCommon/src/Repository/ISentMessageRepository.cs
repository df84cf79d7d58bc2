namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// SentMessage entity
    /// </summary>
    public interface ISentMessageRepository : IRepository<SentMessage>, IReadOnlyRepository<SentMessage>
    {
        /// <summary>
        /// Total number of sent messages
        /// </summary>
        /// <returns>Total count of sent messages</returns>
        int GetMessageCount();

        /// <summary>
        /// Entire message history for sent messages
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching messages</returns>
        IList<SentMessage> GetSentMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);

        /// <summary>
        /// Add a message to the sent message queue directly
        /// </summary>
        /// <param name="to">Destination</param>
        /// <param name="from">Sender</param>
        /// <param name="subject">Message subject</param>
        /// <param name="content">Message content</param>
        /// <param name="commsType">Comms type</param>
        /// <param name="messageType">Message type</param>
        /// <param name="deviceId">Target deviceId</param>
        /// <param name="dmpId">Target dmp id</param>
        /// <returns>SentMessage id</returns>
        object AddSentMessage(string to, string from, string subject, string content,
                                CommsType commsType, MessageType messageType, long deviceId, Guid dmpId);
    }
}
