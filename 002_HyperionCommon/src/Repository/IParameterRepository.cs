namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Interface for the Parameter repository
    /// </summary>
    public interface IParameterRepository : IRepository<Parameter>, IReadOnlyRepository<Parameter>
    {
        /// <summary>
        /// Check whether the a parameter is mandatory or not
        /// </summary>
        /// <param name="parameterId">Parameter id of the parameter</param>
        /// <param name="commandId">Command id of the command</param>
        /// <returns>True if parameter is mandatory or false is it isn't</returns>
        bool IsRequired(int parameterId, int commandId);

        /// <summary>
        /// Get the list of parameter ids
        /// </summary>
        /// <returns>List of parameter ids</returns>
        IList<int> GetParameterIds();
    }
}
