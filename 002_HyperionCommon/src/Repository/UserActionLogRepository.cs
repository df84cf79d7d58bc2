using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// RepositoryInstaller registers it because of its name suffix and namespace.
    /// </summary>
    public class UserActionLogRepository : NHibernateRepositoryBase<UserActionLog>, IUserActionLogRepository
    {
        public UserActionLogRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// currentPage is zero-based: page 2 with pageSize 20 skips the 40 newest logs.
        /// </summary>
        public IList<UserActionLog> GetPagedLogsWithDescendingTimestamp(int currentPage, int pageSize)
        {
            return _unitOfWork.Session.QueryOver<UserActionLog>()
                .OrderBy(x => x.Timestamp).Desc
                .Skip(currentPage * pageSize)
                .Take(pageSize)
                .List();
        }

        public void DeleteAll()
        {
            // Deletes every UserActionLog through an HQL query, like the sibling repositories.
            _unitOfWork.Session.Delete(string.Format("from {0}", typeof(UserActionLog).Name));
        }
    }
}
