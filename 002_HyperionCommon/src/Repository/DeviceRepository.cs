#region

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// True when the device has an active Dmp.
        /// </summary>
        public bool DeviceIsActive(long deviceId)
        {
            return _unitOfWork.Session.Query<Dmp>().Any(x => x.Device.Id == deviceId && x.Active);
        }

        /// <summary>
        /// Id of the device's active Dmp, or Dmp.INVALID_ID when it has none.
        /// </summary>
        public Guid GetActiveDmpId(long deviceId)
        {
            IList<Guid> ids = _unitOfWork.Session.Query<Dmp>()
                .Where(x => x.Device.Id == deviceId && x.Active)
                .Select(x => x.Id)
                .Take(1)
                .ToList();

            return ids.Count > 0 ? ids[0] : Dmp.INVALID_ID;
        }

        /// <summary>
        /// Number of messages queued to be sent to the device.
        /// </summary>
        public int GetPendingCommandCount(long deviceId)
        {
            return _unitOfWork.Session.QueryOver<PendingMessage>().Where(x => x.DeviceId == deviceId).RowCount();
        }
    }
}
