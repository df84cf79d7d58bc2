using Hyperion.Common.Core;
using NHibernate;
using NHibernate.Criterion;
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Implements the IDmpChannelRepository interface
    /// </summary>
    public class DmpChannelRepository : NHibernateRepositoryBase<DmpChannel>, IDmpChannelRepository
    {
        public DmpChannelRepository(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Deletes all DmpChannel entities associated with the given Dmp
        /// </summary>
        /// <param name="dmp"></param>
        public void DeleteDmpChannels(Dmp dmp)
        {
            // Matches on the Dmp Id held in each channel's composite key and deletes the matches
            // one at a time; dmp must not be null.
            foreach (DmpChannel entity in Where(x => x.Id.Dmp.Id == dmp.Id))
            {
                Delete(entity);
            }
        }

        /// <summary>
        /// At most max channels of the Dmp whose settings are to be requested from the device.
        /// </summary>
        public IList<DmpChannel> GetPendingRequests(Dmp dmp, int max)
        {
            return _unitOfWork.Session.Query<DmpChannel>()
                .Where(x => x.Id.Dmp.Id == dmp.Id && x.Request)
                .OrderBy(x => x.Id.ChannelNumber)
                .Take(max)
                .ToList();
        }
    }
}
