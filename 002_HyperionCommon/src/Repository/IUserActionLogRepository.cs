namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// UserActionLog entity
    /// </summary>
    public interface IUserActionLogRepository : IRepository<UserActionLog>, IReadOnlyRepository<UserActionLog>
    {
        /// <summary>
        /// Method used to paginate the set of logs
        /// </summary>
        /// <param name="currentPage">Current page to return</param>
        /// <param name="pageSize">Number of items per page</param>
        /// <returns>Logs with the timestamp in a descending order</returns>
        IList<UserActionLog> GetPagedLogsWithDescendingTimestamp(int currentPage, int pageSize);

        /// <summary>
        /// Delete all previous logs
        /// </summary>
        void DeleteAll();
    }
}
