#region

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Linq;

#endregion

namespace Hyperion.Common.Repository
{
    public class DeviceRepository : NHibernateRepositoryBase<Device>, IDeviceRepository
    {
        public DeviceRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void DeleteAll()
        {
            // This HQL delete makes NHibernate load every Device and delete each through the
            // session. The rows are removed when the session flushes.
            _unitOfWork.Session.Delete(string.Format("from {0}", typeof(Device).Name));
        }
    }
}
