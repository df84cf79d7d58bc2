using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpExportFieldMap : ClassMap<DmpExportField>
    {
        /// <summary>
        /// Separate from ExportField, which has its own map and table name.
        /// </summary>
        public const string TABLE_NAME = "DmpExportField";

        public const int VALUE_MAX_LENGTH = 512;
    }
}
