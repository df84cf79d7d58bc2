using System.Collections.Generic;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate.Criterion;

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
            // Get returns null for an unknown id, and an unknown id is treated as not
            // request-only.
            Command command = _unitOfWork.Session.Get<Command>(commandId);
            if (command == null)
            {
                return false;
            }
            return command.IsRequest;
        }
    }
}
