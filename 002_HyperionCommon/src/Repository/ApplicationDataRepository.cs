/*
 * Repository for ApplicationData that can also build a default record.
 */
using System;

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
		public class ApplicationDataRepository : NHibernateRepositoryBase<ApplicationData>, IApplicationDataRepository
		{
				public ApplicationDataRepository(IUnitOfWork unitOfWork)
						: base(unitOfWork)
				{	
				}

				/// <summary>
				/// Builds the object with the default key, the current UTC time as the watchdog,
				/// empty alert text and a zero timezone offset. The record is not saved here.
				/// </summary>
				public ApplicationData CreateDefault()
				{
						ApplicationData result = new ApplicationData()
						{
							Id = ApplicationData.DEFAULT_KEY_VALUE,
							ServiceWatchdog = DateTime.UtcNow,
							AlertEmailMessage = "",
							Timezone = TimeSpan.Zero
						};

						return result;
				}
		}
}
