/*
 * Maps DataType with an assigned id, text columns sized by the entity's constants, and a reference
 * to its schema; the data type owns its formats, but it only reads its parameters.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DataTypeMap : ClassMap<DataType>
    {
        public const string TABLE_NAME = "DataType";

        public DataTypeMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name).Length(DataType.NAME_MAX_LENGTH);
            Map(x => x.BaseType).Length(DataType.BASE_TYPE_MAX_LENGTH);
            Map(x => x.Default).Length(DataType.DEFAULT_MAX_LENGTH);
            Map(x => x.Rules).Length(DataType.RULES_MAX_LENGTH);
            References(x => x.Schema);
            // Has no cascade, so parameters that point at this data type are saved and deleted
            // through their own mapping, not with the data type.
            HasMany(x => x.Parameters).Inverse();
            HasMany(x => x.Formats).Inverse().Cascade.All().ForeignKeyConstraintName("FK_DataTypeFormat_DataTypeId");
        }
    }
}
