/*
 * Device repository that adds a bulk delete, an active check, the active dmp id and a device's
 * pending command count.
 */
using System;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDeviceRepository : IRepository<Device>, IReadOnlyRepository<Device>
    {
        void DeleteAll();
        bool DeviceIsActive(long deviceId);
        Guid GetActiveDmpId(long deviceId);
        int GetPendingCommandCount(long deviceId);
    }
}
