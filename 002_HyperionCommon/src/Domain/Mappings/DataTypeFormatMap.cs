using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// DataTypeFormat class mapping
    /// </summary>
    public class DataTypeFormatMap : ClassMap<DataTypeFormat>
    {
        /// <summary>
        /// The DataTypeFormat table name
        /// </summary>
        public const string TABLE_NAME = "DataTypeFormat";
    }
}
