using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// NHibernate repository for CommandParameter; all data access comes from the base class over
    /// the given unit of work.
    /// </summary>
    public class CommandParameterRepository : NHibernateRepositoryBase<CommandParameter>, ICommandParameterRepository
    {
        /// <summary>
        /// Initialises a new instance of the CommandParameterRepository class.
        /// </summary>
        /// <param name="unitOfWork">Unit of work used for data retrieval.</param>
        public CommandParameterRepository(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {

        }
    }
}
