using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// NHibernate repository for DmpError; all data access comes from the base class over the given
    /// unit of work.
    /// </summary>
    public class DmpErrorRepository : NHibernateRepositoryBase<DmpError>, IDmpErrorRepository
    {
        /// <summary>
        /// Initialises a new instance of the DmpErrorRepository class.
        /// </summary>
        /// <param name="unitOfWork">Unit of work used for data retrieval.</param>
        public DmpErrorRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
