/*
 * Dmp channel repository that adds deletion of a dmp's channels and up to max pending channel
 * requests.
 */
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDmpChannelRepository : IRepository<DmpChannel>, IReadOnlyRepository<DmpChannel>
    {
        void DeleteDmpChannels(Dmp dmp);
        IList<DmpChannel> GetPendingRequests(Dmp dmp, int max);
    }
}
