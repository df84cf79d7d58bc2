/*
 * Reads, counts and bulk-deletes SystemEventLog rows, and returns them in sorted pages.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using NHibernate;
using NHibernate.Criterion;

using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using Hyperion.Common.Core;

namespace Hyperion.Common.Repository
{
		public class SystemEventLogRepository : NHibernateRepositoryBase<SystemEventLog>, ISystemEventLogRepository
		{
				public SystemEventLogRepository(IUnitOfWork unitOfWork)
						: base(unitOfWork)
				{

				}

				public void DeleteAll()
				{
						// Passes a query that matches every SystemEventLog to the session, which
						// deletes all matching entities.
						_unitOfWork.Session.Delete(string.Format("from {0}", typeof(SystemEventLog).Name));
				}

				/// <summary>
				/// Pages count from zero: currentPage 2 with pageSize 20 skips 40 rows and returns
				/// up to 20. The sortColumn value must name a mapped property of SystemEventLog.
				/// </summary>
				public IList<SystemEventLog> GetPagedEvents(int currentPage, int pageSize, string sortColumn,
				                                            SortOrder sortOrder)
				{
						ISession session = _unitOfWork.Session;

						if (sortOrder == SortOrder.Ascending)
						{
								return session.QueryOver<SystemEventLog>().OrderBy(Projections.Property(sortColumn)).Asc.Skip(currentPage * pageSize)
										.Take(pageSize).List();
						}

						// Any sort order other than Ascending sorts in descending order.
						return session.QueryOver<SystemEventLog>().OrderBy(Projections.Property(sortColumn)).Desc.Skip(currentPage * pageSize)
								.Take(pageSize).List();
				}

				public IList<SystemEventLog> GetLogsTimestampDescending()
				{
						return _unitOfWork.Session.QueryOver<SystemEventLog>().OrderBy(x => x.Timestamp).Desc.List();
				}

				public int GetEventCount()
				{
						// Counts every row, with no filter applied.
						return _unitOfWork.Session.QueryOver<SystemEventLog>().RowCount();
				}
		}
}
