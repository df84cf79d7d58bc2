/*
 * Dmp repository that adds a bulk delete, lookups between a device and its active dmp, and an
 * update of a dmp's newest report time.
 */
using System;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    public interface IDmpRepository : IRepository<Dmp>, IReadOnlyRepository<Dmp>
    {
        void DeleteAll();
        Dmp GetActiveDmpForDevice(long deviceId);
        Guid GetActiveDmpIdForDevice(long deviceId);
        long GetDeviceIdForDmp(Guid dmpId);
        void UpdateNewestReportTimestamp(Guid dmpId, DateTime timestamp);
    }
}
