namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// SystemEventLog entity
    /// </summary>
    public interface ISystemEventLogRepository : IRepository<SystemEventLog>, IReadOnlyRepository<SystemEventLog>
    {
        /// <summary>
        /// Delete all previous logs
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Get the logs ordered by timestamp descending
        /// </summary>
        /// <returns>List of system event logs ordered by timestamp descending</returns>
        IList<SystemEventLog> GetLogsTimestampDescending();

        /// <summary>
        /// Get an overall count of event logs on the system
        /// </summary>
        /// <returns>Total number of event logs</returns>
        int GetEventCount();

        /// <summary>
        /// Get pagination-style system events given a page, page size, 
        /// sorting column and order.
        /// </summary>
        /// <param name="currentPage">Page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <param name="sortColumn">Sort column</param>
        /// <param name="sortOrder">Order of sort</param>
        /// <returns>Collection of matching events logs</returns>
        IList<SystemEventLog> GetPagedEvents(int currentPage, int pageSize, string sortColumn, SortOrder sortOrder);
    }
}
