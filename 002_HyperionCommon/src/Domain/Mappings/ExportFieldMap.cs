/*
 * Maps an export field with an assigned id and a name; DmpExportField values point to these rows.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ExportFieldMap : ClassMap<ExportField>
    {
        public const string TABLE_NAME = "ExportField";

        public ExportFieldMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name);
        }
    }
}
