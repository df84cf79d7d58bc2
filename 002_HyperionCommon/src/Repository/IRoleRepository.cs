namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// Role entity.
    /// </summary>
    public interface IRoleRepository : IRepository<Role>, IReadOnlyRepository<Role>
    {
        /// <summary>
        /// Retrieve a current collection of roles from the database
        /// </summary>
        /// <param name="currentRoleNames">Collection of currentRoleNames</param>
        /// <returns>
        /// Collection of current roles from database 
        /// </returns>
        IList<Role> GetCurrentRoles(IList<int> currentRoleNames);

        /// <summary>
        /// Get the role information from the database.
        /// </summary>
        /// <param name="roleNames">List of role names</param>
        /// <returns>List of corresponding roles</returns>
        IList<Role> GetRoleInformation(IEnumerable<string> roleNames);
    }
}
