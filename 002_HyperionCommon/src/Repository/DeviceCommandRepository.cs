using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System.Collections.Generic;
using System.Linq;


namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Binds DeviceCommand to the base repository and the given unit of work.
    /// </summary>
    public class DeviceCommandRepository : NHibernateRepositoryBase<DeviceCommand>
        , IDeviceCommandRepository
    {
        public DeviceCommandRepository(IUnitOfWork unitOfWork) :
            base (unitOfWork)
        {

        }

        /// <summary>
        /// Ids of the commands the device reported as supported.
        /// </summary>
        public IList<int> GetSupportedCommandIds(Device device)
        {
            return _unitOfWork.Session.Query<DeviceCommand>()
                .Where(x => x.Id.Device.Id == device.Id)
                .Select(x => x.Id.CommandId)
                .ToList();
        }

        /// <summary>
        /// The commands the device reported as supported; ids without a Command are left out.
        /// </summary>
        public IList<Command> GetSupportedCommands(long deviceId)
        {
            IList<int> commandIds = _unitOfWork.Session.Query<DeviceCommand>()
                .Where(x => x.Id.Device.Id == deviceId)
                .Select(x => x.Id.CommandId)
                .ToList();

            if (commandIds.Count == 0)
            {
                return new List<Command>();
            }

            return _unitOfWork.Session.Query<Command>().Where(x => commandIds.Contains(x.Id)).ToList();
        }
    }
}
