using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DataTypeMap : ClassMap<DataType>
    {
        /// <summary>
        /// Matches the entity class name exactly, including case.
        /// </summary>
        public const string TABLE_NAME = "DataType";
    }
}
