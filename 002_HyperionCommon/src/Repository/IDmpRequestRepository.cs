namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// Dmp Request entity.
    /// </summary>
    public interface IDmpRequestRepository : IRepository<DmpRequest>, IReadOnlyRepository<DmpRequest>
    {
        /// <summary>
        /// Get the most recent Dmp Requests for the specified Dmp
        /// </summary>
        /// <param name="dmp">Dmp whose Requests are to be extracted</param>
        /// <param name="maxRequests">Maximum number of Requests to return</param>
        /// <returns>Collection of DmpRequests</returns>
        IList<DmpRequest> GetRequestsForDmp(Dmp dmp, int maxRequests);
    }
}
