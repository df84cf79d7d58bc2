namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// InvalidMessage entity.
    /// </summary>
    public interface IInvalidMessageRepository : IRepository<InvalidMessage>, IReadOnlyRepository<InvalidMessage>
    {
        /// <summary>
        /// Total number of invalid messages
        /// </summary>
        /// <returns>Total count of invalid message</returns>
        int GetInvalidMessageCount();

        /// <summary>
        /// Entire message history for invalid messages.
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching messages</returns>
        IList<InvalidMessage> GetMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);

        /// <summary>
        /// Add an item to the InvalidMessage table
        /// </summary>
        /// <param name="deviceId">If known, device Id</param>
        /// <param name="receivedAt">When data was received</param>
        /// <param name="receivedFrom">Received from who</param>
        /// <param name="content">Content</param>
        /// <param name="information">Optional information about why invalid</param>
        /// <param name="commsType">Comms type</param>
        /// <param name="messageType">Message type</param>
        /// <returns>Record id</returns>
        object Add(long deviceId, DateTime receivedAt, string receivedFrom, string content,
                    string information, CommsType commsType, MessageType messageType);
    }
}
