/*
 * Repository for commands that adds lookups by dmp status use, all command ids, a request-only
 * check, and a command loaded with its access methods.
 */
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface ICommandRepository : IRepository<Command>, IReadOnlyRepository<Command>
    {
        IList<Command> GetCommandsUsedInDmpStatus(System.Guid dmpId);
        IList<int> GetCommandIds();
        bool IsRequestOnlyCommand(int commandId);
        Command GetCommandWithAccessMethods(int commandId);
    }
}
