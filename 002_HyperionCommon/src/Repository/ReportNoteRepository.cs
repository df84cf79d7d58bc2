/*
 * Provides ReportNote storage only through the inherited NHibernate repository base, bound to the
 * given unit of work.
 */
using NHibernate;
using NHibernate.Criterion;
using Hyperion.Common.Core;
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    public class ReportNoteRepository : NHibernateRepositoryBase<ReportNote>, IReportNoteRepository
    {
        public ReportNoteRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }
    }
}
