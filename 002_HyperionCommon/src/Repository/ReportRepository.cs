using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;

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
    }
}
