/*
 * Maps a parameter definition with an assigned id, a name, token and description capped at the
 * entity's limits, its data type and schema, an enclose flag, and array settings for flag, length
 * and increment.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ParameterMap : ClassMap<Parameter>
    {
        public const string TABLE_NAME = "Parameter";

        public ParameterMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name).Length(Parameter.NAME_MAX_LENGTH);
            Map(x => x.Token).Length(Parameter.TOKEN_MAX_LENGTH);
            Map(x => x.Description).Length(Parameter.DESCRIPTION_MAX_LENGTH);
            References(x => x.DataType);
            Map(x => x.Enclose);
            Map(x => x.Array);
            Map(x => x.ArrayLength);
            Map(x => x.ArrayIncrement);
            References(x => x.Schema);
        }
    }
}
