/*
 * Adds nothing to its NHibernate base; RepositoryInstaller registers it as a transient
 * IDeviceIoChannelRepository because of its name and namespace.
 */
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    public class DeviceIoChannelRepository : NHibernateRepositoryBase<DeviceIoChannel>, IDeviceIoChannelRepository
    {
        public DeviceIoChannelRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
    }
}
