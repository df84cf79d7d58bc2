using System;

using NHibernate.Linq;

using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Domain.Entity;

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
						_unitOfWork.Session.Delete(string.Format("from {0}", "Dmp"));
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
		}
}
