#region

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;

#endregion

namespace Hyperion.Common.Repository
{
    public class DmpCommandRepository : NHibernateRepositoryBase<DmpCommand>, IDmpCommandRepository
    {
        public DmpCommandRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void DeleteDmpCommands(Dmp dmp)
        {
            // Matches by Dmp Id, so the passed instance need not be the loaded one. Each match is
            // loaded, then deleted singly.
            foreach (DmpCommand dmpCommand in Where(x => x.Id.Dmp.Id == dmp.Id))
                Delete(dmpCommand);
        }

        /// <summary>
        /// The Dmp's command with the given id, or null when the Dmp has no such command.
        /// </summary>
        public DmpCommand GetCommandForProcessing(Dmp dmp, int commandId)
        {
            return Where(x => x.Id.Dmp.Id == dmp.Id && x.Id.Command.Id == commandId).FirstOrDefault();
        }

        /// <summary>
        /// At most maxCommands of the Dmp's commands that have a value waiting to be sent
        /// (ExchangeStatusId.ChangePending).
        /// </summary>
        public IList<DmpCommand> GetModifiedCommands(Dmp dmp, int maxCommands)
        {
            return _unitOfWork.Session.Query<DmpCommand>()
                .Where(x => x.Id.Dmp.Id == dmp.Id && x.DmpStatus.Any(s => s.Values.Any(v => v.Status == ExchangeStatusId.ChangePending)))
                .OrderBy(x => x.Id.Command.Id)
                .Take(maxCommands)
                .ToList();
        }

        /// <summary>
        /// At most maxRequests of the Dmp's request commands that are OK to send.
        /// </summary>
        public IList<DmpCommand> GetPendingRequests(Dmp dmp, int maxRequests)
        {
            return _unitOfWork.Session.Query<DmpCommand>()
                .Where(x => x.Id.Dmp.Id == dmp.Id && x.Request && x.CommandStatus == CommandStatusId.OK)
                .OrderBy(x => x.Id.Command.Id)
                .Take(maxRequests)
                .ToList();
        }
    }
}
