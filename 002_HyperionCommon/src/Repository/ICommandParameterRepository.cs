using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Repository
{
    /// <summary>
    /// Both lookups take the command's integer id. The "if any" in GetOffsetParameter's summary
    /// means callers must handle getting no parameter.
    /// </summary>
    public interface ICommandParameterRepository : IRepository<CommandParameter>, IReadOnlyRepository<CommandParameter>
    {
        /// <summary>
        /// Get the command's command parameters that are supported by the device
        /// </summary>
        SupportedParameterCollection GetSupportedParameters(int commandId);

        /// <summary>
        /// Get the Array Offset Parameter, if any, for the specified command/parameter
        /// </summary>
        Parameter GetOffsetParameter(int commandId, Parameter parameter);
    }
}
