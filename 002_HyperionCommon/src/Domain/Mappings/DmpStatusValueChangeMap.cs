/*
 * Maps an audit record of a change to a dmp status value: when it happened, the username and IP
 * address at the shared Constants limits, and the old and new values capped at the status value's
 * length.
 */
using Hyperion.Common.Core;
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusValueChangeMap : ClassMap<DmpStatusValueChange>
    {
        public const string TABLE_NAME = "DmpStatusValueChange";

        public DmpStatusValueChangeMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Timestamp);
            Map(x => x.Username).Length(Constants.USERNAME_MAX_LENGTH);
            Map(x => x.IpAddress).Length(Constants.IP_ADDRESS_MAX_LENGTH);
            Map(x => x.OldValue).Length(DmpStatusValue.VALUE_MAX_LENGTH);
            Map(x => x.NewValue).Length(DmpStatusValue.VALUE_MAX_LENGTH);
            // Spans all four of DmpStatusValueMap's key columns, so it has to follow any change to
            // that key.
            References(x => x.DmpStatusValue).Columns(DmpStatusValueMap.KEY_COLUMNS);
        }
    }
}
