/*
 * Repository for Reading entities with two queries: the readings of a Dmp's report identified by
 * its start time, and the number of readings in a report.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Repository
{
    public class ReadingRepository : NHibernateRepositoryBase<Reading>, IReadingRepository
    {
        public ReadingRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The readings of the Dmp's report that starts at the given time.
        /// </summary>
        public IList<Reading> GetReadingsForDmpReport(Guid dmpId, DateTime reportTimestamp)
        {
            // The report is matched on an exact StartTimestamp, so the timestamp passed in must
            // equal the stored value.
            return Where(x => x.Report.Dmp.Id == dmpId && x.Report.StartTimestamp == reportTimestamp);
        }

        public int GetReadingCountByReport(long reportId)
        {
            // RowCount runs a COUNT query, so no readings are loaded.
            return _unitOfWork.Session.QueryOver<Reading>().Where(x => x.Report.Id == reportId).RowCount();
        }
    }
}
