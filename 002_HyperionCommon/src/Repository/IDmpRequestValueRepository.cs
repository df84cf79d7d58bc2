namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// DmpRequestValue entity.
    /// </summary>
    public interface IDmpRequestValueRepository : IRepository<DmpRequestValue>, IReadOnlyRepository<DmpRequestValue>
    {
        /// <summary>
        /// Return a collection of values for the specified request.
        /// </summary>
        /// <param name="requestId">Id of request</param>
        /// <returns>List of matching request values</returns>
        IList<DmpRequestValue> GetValuesForRequest(Guid requestId);
    }
}
