namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;

    /// <summary>
    /// Repository providing access into the database for the
    /// Schema History entity.
    /// </summary>
    public interface ISchemaHistoryRepository : IRepository<SchemaHistory>, IReadOnlyRepository<SchemaHistory>
    {
        /// <summary>
        /// Retrieve the data types being used by the other schema parameters.
        /// </summary>
        /// <param name="schemaId">SchemaId</param>
        /// <returns>List of data types</returns>
        IList<DataType> GetDataTypesUsedByOtherSchemaParameters(int schemaId);

        /// <summary>
        /// Returns true if the specified schema exists.
        /// </summary>
        /// <param name="version">Schema version</param>
        /// <returns>True if schema version already uploaded.</returns>
        bool DoesSchemaExist(string version);
    }
}
