using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// NHibernate repository for IoChannel; all data access comes from the base class over the
    /// given unit of work.
    /// </summary>
    public class IoChannelRepository : NHibernateRepositoryBase<IoChannel>, IIoChannelRepository
    {
        /// <summary>
        /// Initialises a new instance of the IoChannelRepository class.
        /// </summary>
        /// <param name="unitOfWork">Unit of work used for data retrieval.</param>
        public IoChannelRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {

        }
    }
}
