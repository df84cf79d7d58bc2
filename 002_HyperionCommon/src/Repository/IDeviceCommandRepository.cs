/*
 * Contract for the commands a device reports as supported, returned either as ids or as Command
 * entities; DeviceCommandRepository implements it.
 */
using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDeviceCommandRepository : IRepository<DeviceCommand>, IReadOnlyRepository<DeviceCommand>
    {
        IList<int> GetSupportedCommandIds(Device device);
        IList<Command> GetSupportedCommands(long deviceId);
    }
}
