/*
 * Loads Role entities from lists of integer ids, given either as numbers or as numeric strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
		public class RoleRepository : NHibernateRepositoryBase<Role>, IRoleRepository
		{
				public RoleRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
				{
						
				}

				/// <summary>
				/// Returns the roles whose id is in the list. Ids that match no role are simply
				/// absent from the result.
				/// </summary>
				public IList<Role> GetCurrentRoles(IList<int> currentRoles)
				{
						return _unitOfWork.Session.QueryOver<Role>().Where(Restrictions.In(Projections.Id(), currentRoles.ToArray()))
												.List();
				}

				public IList<Role> GetRoleInformation(IEnumerable<string> roleNames)
				{
						// Null or empty input returns a new empty list without running a query.
						if (roleNames == null)
						{
								return new List<Role>();
						}

						if (roleNames.Count() == 0)
						{
								return new List<Role>();
						}

						IList<Int32> ids = new List<Int32>();

						int element = 0;

						foreach (string roleName in roleNames)
						{
								element = 0;

								// Names that do not parse as integers are skipped. For example, {
								// "3", "admin", "7" } queries ids 3 and 7.
								if (Int32.TryParse(roleName, out element))
								{
										ids.Add(element);
								}	
						}
						
						return _unitOfWork.Session.QueryOver<Role>().Where(Restrictions.In(Projections.Id(), ids.ToArray()))
														.List();
				}
		}
}
