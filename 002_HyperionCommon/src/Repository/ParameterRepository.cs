using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;


namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Adds no members of its own; reads and writes go through the base repository and the given
    /// unit of work.
    /// </summary>
    public class ParameterRepository : NHibernateRepositoryBase<Parameter>, IParameterRepository
    {
        public ParameterRepository(IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {

        }
    }
}
