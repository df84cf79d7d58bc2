namespace Hyperion.Common.Repository
{
    using System;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// Report entity.
    /// </summary>
    public interface IReportRepository : IRepository<Report>, IReadOnlyRepository<Report>
    {
        /// <summary>
        /// Search for a report with the specified dmp id and start timestamp
        /// </summary>
        /// <param name="dmpId">Dmp id</param>
        /// <param name="startTimestamp">Start timestamp</param>
        /// <returns>Report id</returns>
        long DoesReportExist(Guid dmpId, DateTime startTimestamp);

        /// <summary>
        /// Returns the report with all its readings
        /// </summary>
        /// <param name="reportId">Report id</param>
        /// <returns>Report</returns>
        Report GetReportWithReadings(long reportId);

        /// <summary>
        /// Get report with readings filtered by reading status code
        /// </summary>
        /// <param name="reportId">Report id</param>
        /// <param name="readingTypes">List of reading status codes</param>
        /// <returns>Report containing the filtered readings</returns>
        Report GetReportWithReadings(long reportId, ReadingStatusCode[] readingTypes);

        /// <summary>
        /// Get a report with just the valid readings in it
        /// </summary>
        /// <param name="reportId">Report id</param>
        /// <returns>Report with valid readings</returns>
        Report GetReportWithValidReadings(long reportId);
    }
}
