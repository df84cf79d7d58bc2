/*
 * NHibernate repository for ReceivedCoreCommand records. Its one added method builds a record from
 * the caller's values, stamps ProcessedAt with the current UTC time and saves it through the unit
 * of work's session.
 */
using System;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;

namespace Hyperion.Common.Repository {
    public class ReceivedCoreCommandRepository : NHibernateRepositoryBase<ReceivedCoreCommand>, IReceivedCoreCommandRepository, IRepository<ReceivedCoreCommand> {
        #region Constructor

        public ReceivedCoreCommandRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork) { }

        #endregion

        #region IReceivedCoreCommandRepository Members

        public void AddCoreCommand(string receivedFrom, DateTime receivedAt, string content, string information) {
            var message = new ReceivedCoreCommand {
                ReceivedFrom = receivedFrom,
                ProcessedAt = DateTime.UtcNow,
                ReceivedAt = receivedAt,
                Content = content,
                Information = information,
            };

            // Saves directly through the session instead of through the base Create, and returns
            // nothing, so the caller gets no id back.
            _unitOfWork.Session.Save(message);
        }

        #endregion
    }
}
