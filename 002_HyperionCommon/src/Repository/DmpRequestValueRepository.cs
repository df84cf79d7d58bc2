using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Data access comes entirely from the NHibernate base; this only fixes the entity.
    /// </summary>
    public class DmpRequestValueRepository : NHibernateRepositoryBase<DmpRequestValue>, IDmpRequestValueRepository
    {
        public DmpRequestValueRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
