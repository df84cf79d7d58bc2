namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// InactiveMessage entity.
    /// </summary>
    public interface IInactiveMessageRepository : IRepository<InactiveMessage>, IReadOnlyRepository<InactiveMessage>
    {
        /// <summary>
        /// Add an item to the InactiveMessage table
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="receivedAt">When data was received</param>
        /// <param name="commsType">Comms type</param>
        /// <param name="messageType">Message type</param>
        /// <param name="receivedFrom">Received from who</param>
        /// <param name="content">Content</param>
        /// <returns>Record id</returns>
        object Add(long deviceId, DateTime receivedAt, CommsType commsType, MessageType messageType,
                    string receivedFrom, string content);

        /// <summary>
        /// Total number of inactive messages
        /// </summary>
        /// <returns>Total count of message</returns>
        int GetInactiveMessageCount();

        /// <summary>
        /// Entire message history for inactive messages.
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching messages</returns>
        IList<InactiveMessage> GetMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);
    }
}
