using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// RepositoryInstaller registers it because of its name suffix and namespace.
    /// </summary>
    public class DmpRequestRepository : NHibernateRepositoryBase<DmpRequest>, IDmpRequestRepository
    {
        public DmpRequestRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// At most maxRequests of the dmp's requests. A request has no timestamp, so they come in
        /// no particular order.
        /// </summary>
        public IList<DmpRequest> GetRequestsForDmp(Dmp dmp, int maxRequests)
        {
            return _unitOfWork.Session.Query<DmpRequest>()
                .Where(x => x.Dmp.Id == dmp.Id)
                .Take(maxRequests)
                .ToList();
        }
    }
}
