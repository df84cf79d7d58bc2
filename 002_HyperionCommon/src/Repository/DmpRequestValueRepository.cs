using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Implements the IDmpRequestValueRepository interface
    /// </summary>
    public class DmpRequestValueRepository : NHibernateRepositoryBase<DmpRequestValue>, IDmpRequestValueRepository
    {
        public DmpRequestValueRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The values of all parameters of the request, ordered by parameter and index.
        /// </summary>
        public IList<DmpRequestValue> GetValuesForRequest(Guid requestId)
        {
            return _unitOfWork.Session.Query<DmpRequestValue>()
                .Where(x => x.Id.DmpRequestParameter.Id.Request.Id == requestId)
                .OrderBy(x => x.Id.DmpRequestParameter.Id.Parameter.Id)
                .ThenBy(x => x.Id.Index)
                .ToList();
        }
    }
}
