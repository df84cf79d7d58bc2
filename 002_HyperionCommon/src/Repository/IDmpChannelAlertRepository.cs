/*
 * Channel alert repository that adds deletion of a channel's alerts and a lookup of alerts overdue
 * by a given number of hours.
 */
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDmpChannelAlertRepository : IRepository<DmpChannelAlert>, IReadOnlyRepository<DmpChannelAlert>
    {
        void DeleteDmpChannelAlerts(DmpChannel channel);

        IList<DmpChannelAlert> GetOverdueAlertResponses(int hours);
    }
}
