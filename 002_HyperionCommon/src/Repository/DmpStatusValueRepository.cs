using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Adds no queries of its own. RepositoryInstaller registers it because of its name suffix and
    /// namespace.
    /// </summary>
    public class DmpStatusValueRepository : NHibernateRepositoryBase<DmpStatusValue>, IDmpStatusValueRepository
    {
        public DmpStatusValueRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
    }
}
