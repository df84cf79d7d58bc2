using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;


namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Adds no members; it binds DeviceCommand to the base repository and the given unit of work.
    /// </summary>
    public class DeviceCommandRepository : NHibernateRepositoryBase<DeviceCommand>
        , IDeviceCommandRepository
    {
        public DeviceCommandRepository(IUnitOfWork unitOfWork) :
            base (unitOfWork)
        {

        }
    }
}
