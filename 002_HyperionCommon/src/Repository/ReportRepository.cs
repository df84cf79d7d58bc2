using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Linq;
using NHibernate.Linq;

namespace Hyperion.Common.Repository {
    public class ReportRepository : NHibernateRepositoryBase<Report>, IReportRepository {
        public ReportRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Groups the reading status codes counted as not valid: Invalid and Unknown.
        /// </summary>
        private static readonly ReadingStatusCode[] INVALID_READING_STATUS_CODES = new[] { 
			ReadingStatusCode.Invalid, 
			ReadingStatusCode.Unknown
		};

        /// <summary>
        /// Id of the Dmp's report that starts at the given time, or Report.INVALID_ID when there is
        /// none.
        /// </summary>
        public long DoesReportExist(Guid dmpId, DateTime startTimestamp)
        {
            return _unitOfWork.Session.Query<Report>()
                .Where(x => x.Dmp.Id == dmpId && x.StartTimestamp == startTimestamp)
                .Select(x => x.Id)
                .Take(1)
                .ToList()
                .DefaultIfEmpty(Report.INVALID_ID)
                .First();
        }

        /// <summary>
        /// The report with all its readings loaded, or null for an unknown id.
        /// </summary>
        public Report GetReportWithReadings(long reportId)
        {
            return _unitOfWork.Session.Query<Report>()
                .Where(x => x.Id == reportId)
                .FetchMany(x => x.Readings)
                .ToList()
                .FirstOrDefault();
        }

        /// <summary>
        /// The report holding only the readings whose status is one of readingTypes, or null for an
        /// unknown id. The report is detached from the session first, so the left-out readings are not
        /// deleted and changes to the report are not saved.
        /// </summary>
        public Report GetReportWithReadings(long reportId, ReadingStatusCode[] readingTypes)
        {
            Report report = GetReportWithReadings(reportId);

            if (report == null)
            {
                return null;
            }

            _unitOfWork.Session.Evict(report);
            report.Readings = report.Readings.Where(x => readingTypes.Contains(x.ReadingStatus)).ToList();

            return report;
        }

        /// <summary>
        /// The report holding only the readings whose status is not one of
        /// INVALID_READING_STATUS_CODES, detached as above.
        /// </summary>
        public Report GetReportWithValidReadings(long reportId)
        {
            ReadingStatusCode[] validCodes = Enum.GetValues(typeof(ReadingStatusCode))
                .Cast<ReadingStatusCode>()
                .Except(INVALID_READING_STATUS_CODES)
                .ToArray();

            return GetReportWithReadings(reportId, validCodes);
        }
    }
}
