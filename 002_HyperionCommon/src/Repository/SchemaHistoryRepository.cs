using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.UnitOfWork;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// RepositoryInstaller registers it because of its name suffix and namespace.
    /// </summary>
    public class SchemaHistoryRepository : NHibernateRepositoryBase<SchemaHistory>, ISchemaHistoryRepository
    {
        public SchemaHistoryRepository(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The data types of the parameters that other schemas imported, each once.
        /// </summary>
        public IList<DataType> GetDataTypesUsedByOtherSchemaParameters(int schemaId)
        {
            return _unitOfWork.Session.Query<Parameter>()
                .Where(x => x.Schema.Id != schemaId && x.DataType != null)
                .Select(x => x.DataType)
                .Distinct()
                .ToList();
        }

        public bool DoesSchemaExist(string version)
        {
            return _unitOfWork.Session.Query<SchemaHistory>().Any(x => x.Version == version);
        }
    }
}
