/*
 * Repository for ReceivedMessageArchive records that adds nothing of its own; all data access
 * comes from NHibernateRepositoryBase.
 */
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;

namespace Hyperion.Common.Repository {
    public class ReceivedMessageArchiveRepository : NHibernateRepositoryBase<ReceivedMessageArchive>, IReceivedMessageArchiveRepository {
        #region Constructor

        public ReceivedMessageArchiveRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork) {
        }

        #endregion
    }
}
