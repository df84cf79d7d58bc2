/*
 * Gives DmpNote entities the common NHibernate repository behaviour over a unit of work, adding
 * nothing of its own.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    public class DmpNoteRepository : NHibernateRepositoryBase<DmpNote>, IDmpNoteRepository
    {
        public DmpNoteRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
