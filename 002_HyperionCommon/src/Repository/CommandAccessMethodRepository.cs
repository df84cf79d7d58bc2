/*
 * Persists and queries CommandAccessMethod entities by passing all work to the base repository
 * over the supplied unit of work.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    public class CommandAccessMethodRepository : NHibernateRepositoryBase<CommandAccessMethod>, ICommandAccessMethodRepository
    {
        public CommandAccessMethodRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
