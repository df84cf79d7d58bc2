namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// Reading entity.
    /// </summary>
    public interface IReadingRepository : IRepository<Reading>, IReadOnlyRepository<Reading>
    {
        /// <summary>
        /// Search for readings with the specified dmp id and report timestamp.
        /// </summary>
        /// <param name="dmpId">Id of dmp</param>
        /// <param name="reportTimestamp">Timestamp of the report</param>
        /// <returns>Reading list</returns>
        IList<Reading> GetReadingsForDmpReport(Guid dmpId, DateTime reportTimestamp);

        /// <summary>
        /// Get the count of readings for the specified report
        /// </summary>
        /// <param name="reportId">Id of report</param>
        /// <returns>Count</returns>
        int GetReadingCountByReport(long reportId);
    }
}
