using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
namespace Hyperion.Common.Repository
{
    public class DmpChannelAlertRepository : NHibernateRepositoryBase<DmpChannelAlert>, IDmpChannelAlertRepository
    {
        public DmpChannelAlertRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Deletes each alert whose composite key points at this channel, one Delete call per row.
        /// If nothing matches, nothing is deleted.
        /// </summary>
        public void DeleteDmpChannelAlerts(DmpChannel channel)
        {
            foreach (DmpChannelAlert alert in Where(x => x.Id.DmpChannel == channel))
            {
                Delete(alert);
            }
        }
    }
}
