/*
 * Maps the value of one export field for a dmp, keyed by two plain id columns; DmpMap's
 * ExportFields collection joins on DeviceMeasurementPointId.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpExportFieldMap : ClassMap<DmpExportField>
    {
        public const string TABLE_NAME = "DmpExportField";

        public const int VALUE_MAX_LENGTH = 512;

        public DmpExportFieldMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyProperty(k => k.DeviceMeasurementPointId)
                .KeyProperty(k => k.ExportFieldId);
            // The references share the key's columns, so only the key writes them.
            References(x => x.DeviceMeasurementPoint).Column("DeviceMeasurementPointId").ReadOnly();
            // Read-only like the reference above, so setting ExportField alone does not change
            // ExportFieldId; the key's id has to be set.
            References(x => x.ExportField).Column("ExportFieldId").ReadOnly();
            // The value is capped at this map's own VALUE_MAX_LENGTH of 512 characters.
            Map(x => x.Value).Length(VALUE_MAX_LENGTH);
        }
    }
}
