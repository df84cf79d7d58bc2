/*
 * Repository for DmpExportField entities with only the generic NHibernateRepositoryBase
 * operations; it passes the unit of work to the base class.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    public class DmpExportFieldRepository : NHibernateRepositoryBase<DmpExportField>, IDmpExportFieldRepository
    {
        public DmpExportFieldRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
    }
}
