/*
 * NHibernate repository for Command entities that runs its queries through the session of the unit
 * of work given at construction. It lists all command ids and tests whether a command is
 * request-only. It also finds the distinct commands referenced by a Dmp's status items, and loads
 * a command together with its access methods.
 */
using System.Collections.Generic;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate.Criterion;
using System;
using System.Linq;
using NHibernate.Linq;

namespace Hyperion.Common.Repository
{
    public class CommandRepository : NHibernateRepositoryBase<Command>, ICommandRepository
    {
        public CommandRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public IList<int> GetCommandIds()
        {
            // Projects only the ids, so no Command entities are loaded.
            IList<int> commandIds = _unitOfWork.Session.QueryOver<Command>()
                .Select(Projections.Id()).List<int>();
            return commandIds;
        }

        public bool IsRequestOnlyCommand(int commandId)
        {
            // Session.Get returns null for an unknown id, and that case counts as not
            // request-only.
            Command command = _unitOfWork.Session.Get<Command>(commandId);
            if (command == null)
            {
                return false;
            }
            return command.IsRequest;
        }

        /// <summary>
        /// The distinct commands that have status items for the Dmp.
        /// </summary>
        public IList<Command> GetCommandsUsedInDmpStatus(Guid dmpId)
        {
            // The first query walks DmpStatus to DmpCommand to Dmp and collects the distinct
            // command ids in the database; the second query loads those commands.
            IList<int> commandIds = _unitOfWork.Session.Query<DmpStatus>()
                .Where(x => x.Id.DmpCommand.Id.Dmp.Id == dmpId)
                .Select(x => x.Id.DmpCommand.Id.Command.Id)
                .Distinct()
                .ToList();

            // With no ids, the second query is skipped and a new empty list is returned.
            if (commandIds.Count == 0)
            {
                return new List<Command>();
            }

            // Contains over the id list becomes an SQL IN clause.
            return _unitOfWork.Session.Query<Command>().Where(x => commandIds.Contains(x.Id)).ToList();
        }

        /// <summary>
        /// The command with its access methods loaded, or null for an unknown id.
        /// </summary>
        public Command GetCommandWithAccessMethods(int commandId)
        {
            // FetchMany joins the access methods into the same query. ToList runs before
            // FirstOrDefault, so the joined rows are combined into one command in memory rather
            // than limited to one row in SQL, which could cut the fetched collection short.
            return _unitOfWork.Session.Query<Command>()
                .Where(x => x.Id == commandId)
                .FetchMany(x => x.AccessMethods)
                .ToList()
                .FirstOrDefault();
        }
    }
}
