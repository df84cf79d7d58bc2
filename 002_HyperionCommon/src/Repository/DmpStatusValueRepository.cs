using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;
namespace Hyperion.Common.Repository
{
    /// <summary>
    /// RepositoryInstaller registers it because of its name suffix and namespace.
    /// </summary>
    public class DmpStatusValueRepository : NHibernateRepositoryBase<DmpStatusValue>, IDmpStatusValueRepository
    {
        public DmpStatusValueRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The value of a status that holds one value (offset 0), or null when it has none.
        /// </summary>
        public DmpStatusValue GetValue(DmpStatus dmpStatus)
        {
            return GetValueArray(dmpStatus).FirstOrDefault();
        }

        /// <summary>
        /// All values of the status, ordered by offset.
        /// </summary>
        public IList<DmpStatusValue> GetValueArray(DmpStatus dmpStatus)
        {
            Guid dmpId = dmpStatus.Id.DmpCommand.Id.Dmp.Id;
            int commandId = dmpStatus.Id.DmpCommand.Id.Command.Id;
            int parameterId = dmpStatus.Id.Parameter.Id;

            return _unitOfWork.Session.Query<DmpStatusValue>()
                .Where(x => x.Id.DmpStatus.Id.DmpCommand.Id.Dmp.Id == dmpId
                         && x.Id.DmpStatus.Id.DmpCommand.Id.Command.Id == commandId
                         && x.Id.DmpStatus.Id.Parameter.Id == parameterId)
                .OrderBy(x => x.Id.Offset)
                .ToList();
        }

        /// <summary>
        /// Ids of at most maxCommands of the Dmp's commands that have a value waiting to be sent
        /// (ExchangeStatusId.ChangePending), lowest first.
        /// </summary>
        public IList<int> GetModifiedCommandIds(Dmp dmp, int maxCommands)
        {
            // A projection through the value's key to the command id cannot be translated, so the
            // commands are found as DmpCommandRepository finds them.
            return new DmpCommandRepository(_unitOfWork).GetModifiedCommands(dmp, maxCommands).Select(x => x.Id.Command.Id).ToList();
        }

        /// <summary>
        /// Values sent to a device whose response has been awaited for more than the given hours.
        /// </summary>
        public IList<DmpStatusValue> GetOverdueCommandResponses(int hours)
        {
            DateTime overdue = DateTime.UtcNow.AddHours(-hours);

            return Where(x => x.Status == ExchangeStatusId.ResponsePending && x.LastUpdated < overdue);
        }
    }
}
