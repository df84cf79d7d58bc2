/*
 * Repository for DmpChannelAlert entities that adds deletion of all of a channel's alerts and a
 * query for alerts still awaiting a device response.
 */
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;
namespace Hyperion.Common.Repository
{
    public class DmpChannelAlertRepository : NHibernateRepositoryBase<DmpChannelAlert>, IDmpChannelAlertRepository
    {
        public DmpChannelAlertRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void DeleteDmpChannelAlerts(DmpChannel channel)
        {
            // Deletes the matching alerts one at a time through the base Delete.
            foreach (DmpChannelAlert alert in Where(x => x.Id.DmpChannel == channel))
            {
                Delete(alert);
            }
        }

        /// <summary>
        /// Alerts sent to the device whose response has been awaited for more than the given hours.
        /// </summary>
        public IList<DmpChannelAlert> GetOverdueAlertResponses(int hours)
        {
            // The cutoff is taken in UTC, so LastUpdated must be stored in UTC. For example, hours
            // 6 at 12:00 UTC selects alerts last updated before 06:00, with the bound itself
            // excluded.
            DateTime overdue = DateTime.UtcNow.AddHours(-hours);

            return Where(x => x.Status == ExchangeStatusId.ResponsePending && x.LastUpdated < overdue);
        }
    }
}
