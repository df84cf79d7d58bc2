/*
 * Repository for ReadingNote entities with only the generic NHibernateRepositoryBase operations;
 * it passes the unit of work to the base class.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    public class ReadingNoteRepository : NHibernateRepositoryBase<ReadingNote>, IReadingNoteRepository
    {
        public ReadingNoteRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
    }
}
