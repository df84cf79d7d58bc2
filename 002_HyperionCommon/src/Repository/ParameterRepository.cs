using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Repository;
using Hyperion.Common.UnitOfWork;
using NHibernate;
using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;


namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Reads and writes go through the base repository and the given unit of work.
    /// </summary>
    public class ParameterRepository : NHibernateRepositoryBase<Parameter>, IParameterRepository
    {
        public ParameterRepository(IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {

        }

        /// <summary>
        /// True when the command requires the parameter; false when it does not or does not have it.
        /// </summary>
        public bool IsRequired(int parameterId, int commandId)
        {
            return _unitOfWork.Session.Query<CommandParameter>()
                .Any(x => x.Id.Command.Id == commandId && x.Id.Parameter.Id == parameterId && x.Required);
        }

        public IList<int> GetParameterIds()
        {
            // Projects only the ids, so no Parameter entities are loaded.
            return _unitOfWork.Session.QueryOver<Parameter>().Select(Projections.Id()).List<int>();
        }
    }
}
