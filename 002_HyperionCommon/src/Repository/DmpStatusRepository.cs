using System;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Messaging;
using Hyperion.Common.UnitOfWork;
using NHibernate;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// RepositoryInstaller registers it because of its name suffix and namespace.
    /// </summary>
    public class DmpStatusRepository : NHibernateRepositoryBase<DmpStatus>, IDmpStatusRepository
    {
        public DmpStatusRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The statuses of one command of the dmp, ordered by parameter id.
        /// </summary>
        public IList<DmpStatus> GetDmpStatusForCommandProcessing(Guid dmpId, int commandId)
        {
            return _unitOfWork.Session.Query<DmpStatus>()
                .Where(x => x.Id.DmpCommand.Id.Dmp.Id == dmpId && x.Id.DmpCommand.Id.Command.Id == commandId)
                .OrderBy(x => x.Id.Parameter.Id)
                .ToList();
        }

        /// <summary>
        /// Every status of the dmp, ordered by command id, then parameter id.
        /// </summary>
        public IList<DmpStatus> GetDmpStatus(Guid dmpId)
        {
            return _unitOfWork.Session.Query<DmpStatus>()
                .Where(x => x.Id.DmpCommand.Id.Dmp.Id == dmpId)
                .OrderBy(x => x.Id.DmpCommand.Id.Command.Id)
                .ThenBy(x => x.Id.Parameter.Id)
                .ToList();
        }

        /// <summary>
        /// One command for each of the dmp's commands that has values waiting to go to the device,
        /// its parameter text joined from the statuses' CreateParameterText.
        /// </summary>
        public IList<OutgoingTextCommand> GetOutgoingCommands(Dmp dmp)
        {
            return GetDmpStatus(dmp.Id)
                .GroupBy(x => x.Id.DmpCommand)
                .Where(x => x.Key.StillHasValuesToProcess())
                .Select(x => new OutgoingTextCommand(dmp, x.Key.Id.Command, string.Concat(x.Select(s => s.CreateParameterText()))))
                .ToList();
        }

        public void SetDmpStatusExchangeStatus(ExchangeStatusId status, params DmpStatus[] statusValues)
        {
            foreach (DmpStatus dmpStatus in statusValues)
            {
                dmpStatus.UpdateStatusValues(status);
                Update(dmpStatus);
            }
        }

        public IList<DmpStatus> GetOutgoingCommandStatus(Dmp dmp, Command command)
        {
            return GetDmpStatusForCommandProcessing(dmp.Id, command.Id);
        }

        public void DeleteExistingStatusItems(Dmp dmp)
        {
            // Each status is deleted singly, and its values with it.
            Delete(GetDmpStatus(dmp.Id));
        }

        /// <summary>
        /// Ids of the commands DmpCommandRepository.GetModifiedCommands finds, lowest first.
        /// </summary>
        public IList<int> GetModifiedCommandIds(Dmp dmp, int maxCommands)
        {
            return new DmpCommandRepository(_unitOfWork).GetModifiedCommands(dmp, maxCommands).Select(x => x.Id.Command.Id).ToList();
        }

        /// <summary>
        /// The status of the parameter with all its values loaded, or null when the command has no
        /// status for it.
        /// </summary>
        public DmpStatus GetStatusAndAllValues(DmpCommand dmpCommand, Parameter parameter)
        {
            DmpStatus dmpStatus = Get(new DmpStatusId(dmpCommand, parameter));
            if (dmpStatus != null)
            {
                NHibernateUtil.Initialize(dmpStatus.Values);
            }
            return dmpStatus;
        }

        /// <summary>
        /// The status of the parameter holding only the values at offsets firstOffset to
        /// firstOffset + elementCount - 1. The status is evicted first, so the values it leaves out
        /// are neither changed nor deleted; SetDmpStatusExchangeStatus attaches it again.
        /// </summary>
        public DmpStatus GetStatusAndUsedValues(DmpCommand dmpCommand, Parameter parameter, int firstOffset, int elementCount)
        {
            DmpStatus dmpStatus = GetStatusAndAllValues(dmpCommand, parameter);
            if (dmpStatus == null)
            {
                return null;
            }

            _unitOfWork.Session.Evict(dmpStatus);
            dmpStatus.Values = dmpStatus.Values
                .Where(x => x.Id.Offset >= firstOffset && x.Id.Offset < firstOffset + elementCount)
                .OrderBy(x => x.Id.Offset)
                .ToList();
            return dmpStatus;
        }
    }
}
