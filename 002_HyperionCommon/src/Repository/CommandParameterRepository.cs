using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;
using System.Linq;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// NHibernate repository for CommandParameter over the given unit of work.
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

        /// <summary>
        /// All command parameters of the command, with their parameters.
        /// </summary>
        public SupportedParameterCollection GetSupportedParameters(int commandId)
        {
            return new SupportedParameterCollection(Where(x => x.Id.Command.Id == commandId));
        }

        /// <summary>
        /// The parameter that holds the array offset of the command's parameter, or null when the
        /// command does not have the parameter or the parameter has no offset parameter.
        /// </summary>
        public Parameter GetOffsetParameter(int commandId, Parameter parameter)
        {
            CommandParameter commandParameter = _unitOfWork.Session.Query<CommandParameter>()
                .Where(x => x.Id.Command.Id == commandId && x.Id.Parameter.Id == parameter.Id)
                .ToList()
                .FirstOrDefault();

            if (commandParameter == null || commandParameter.OffsetParameterId == Parameter.INVALID_ID)
            {
                return null;
            }

            return _unitOfWork.Session.Get<Parameter>(commandParameter.OffsetParameterId);
        }
    }
}
