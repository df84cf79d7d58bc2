/*
 * Dmp command repository that adds deletion of a dmp's commands, one command for processing, and
 * capped lists of modified commands and pending requests.
 */
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDmpCommandRepository : IRepository<DmpCommand>, IReadOnlyRepository<DmpCommand>
    {
        void DeleteDmpCommands(Dmp dmp);
        DmpCommand GetCommandForProcessing(Dmp dmp, int commandId);
        IList<DmpCommand> GetModifiedCommands(Dmp dmp, int maxCommands);
        IList<DmpCommand> GetPendingRequests(Dmp dmp, int maxRequests);
    }
}
