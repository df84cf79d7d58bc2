using System;

using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;
using System.Linq;

namespace Hyperion.Common.Repository
{
		public class DmpRepository : NHibernateRepositoryBase<Dmp>, IDmpRepository
		{
				public DmpRepository(IUnitOfWork unitOfWork)
						: base(unitOfWork)
				{

				}

				public void DeleteAll()
				{
						// Deletes every Dmp through an HQL query.
						_unitOfWork.Session.Delete(string.Format("from {0}", typeof(Dmp).Name));
				}

				/// <summary>
				/// Only moves NewestReport forward. An older or equal timestamp leaves the record
				/// untouched, so late reports cannot roll it back.
				/// </summary>
				public void UpdateNewestReportTimestamp(Guid dmpId, DateTime timestamp)
				{
						Dmp dmp = this.Load(dmpId);

						if (timestamp > dmp.NewestReport)
						{
								dmp.NewestReport = timestamp;
								this.Update(dmp);
						}
				}

				/// <summary>
				/// The device's active Dmp, or null when it has none.
				/// </summary>
				public Dmp GetActiveDmpForDevice(long deviceId)
				{
						return _unitOfWork.Session.Query<Dmp>()
								.Where(x => x.Device.Id == deviceId && x.Active)
								.Take(1)
								.ToList()
								.FirstOrDefault();
				}

				/// <summary>
				/// Id of the device's active Dmp, or Dmp.INVALID_ID when it has none.
				/// </summary>
				public Guid GetActiveDmpIdForDevice(long deviceId)
				{
						Dmp dmp = GetActiveDmpForDevice(deviceId);

						return Dmp.GetSafeId(dmp);
				}

				/// <summary>
				/// Id of the Dmp's device, or Device.INVALID_ID for an unknown Dmp or one without a device.
				/// </summary>
				public long GetDeviceIdForDmp(Guid dmpId)
				{
						Dmp dmp = Get(dmpId);

						if (dmp == null || dmp.Device == null)
						{
								return Device.INVALID_ID;
						}

						return dmp.Device.Id;
				}
		}
}
