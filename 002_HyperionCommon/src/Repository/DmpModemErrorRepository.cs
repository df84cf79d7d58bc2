 
/*
 * Repository for DmpModemError entities, with no members beyond those its base class supplies.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
		public class DmpModemErrorRepository : NHibernateRepositoryBase<DmpModemError>, IDmpModemErrorRepository
		{
				public DmpModemErrorRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
				{
				}
		}
}
