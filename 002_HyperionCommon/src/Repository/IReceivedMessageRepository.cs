namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// Received message entity.
    /// </summary>
    public interface IReceivedMessageRepository : IRepository<ReceivedMessage>, IReadOnlyRepository<ReceivedMessage>
    {
        /// <summary>
        /// Add a new item, which has been processed.  That is, a known device
        /// and dmp on system.
        /// </summary>
        object AddProcessedCommand(Device device, Dmp dmp, DateTime receivedAt, CommsType commsType,
                                    MessageType messageType,
                                    string receivedFrom, string content, string information);

        /// <summary>
        /// Add a new command which is unprocessed. This method
        /// is used when a device or dmp cannot be resolved.
        /// </summary>
        object AddUnprocessedCommand(Device device, Dmp dmp, DateTime receivedAt, CommsType commsType,
                                    MessageType messageType,
                                    string receivedFrom, string content, string additionalInformation);

        /// <summary>
        /// Total number of messages which have processed = true.
        /// </summary>
        /// <returns>Total count of processed = true messages</returns>
        int GetProcessedMessageCount();

        /// <summary>
        /// Total number of messages which have processed = false.
        /// </summary>
        /// <returns>Total count of processed = false messages</returns>
        int GetUnprocessedMessageCount();

        /// <summary>
        /// Entire message history for received with end-state = processed
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching messages</returns>
        IList<ReceivedMessage> GetProcessedMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);

        /// <summary>
        /// Entire message history for received messages which have state unprocessed
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching messages</returns>
        IList<ReceivedMessage> GetUnprocessedMessages(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);

    }
}
