/*
 * Maps one value of a dmp request parameter, keyed by that parameter's two columns plus an Index,
 * so one parameter can hold one row per index, with each value capped at the entity's limit.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpRequestValueMap : ClassMap<DmpRequestValue>
    {
        public const string TABLE_NAME = "DmpRequestValue";

        public DmpRequestValueMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyReference(k => k.DmpRequestParameter, DmpRequestParameterMap.KEY_COLUMNS)
                .KeyProperty(k => k.Index);
            Map(x => x.Value).Length(DmpRequestValue.VALUE_MAX_LENGTH);
        }
    }
}
