/*
 * Maps an audit record of a change to a channel alert: when it happened, the username and IP
 * address at the shared Constants limits, the old and new values, and an assigned id.
 */
using Hyperion.Common.Core;
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelAlertChangeMap : ClassMap<DmpChannelAlertChange>
    {
        public const string TABLE_NAME = "DmpChannelAlertChange";

        public DmpChannelAlertChangeMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Timestamp);
            Map(x => x.Username).Length(Constants.USERNAME_MAX_LENGTH);
            Map(x => x.IpAddress).Length(Constants.IP_ADDRESS_MAX_LENGTH);
            Map(x => x.OldValue);
            Map(x => x.NewValue);
            // Joins on all four of DmpChannelAlertMap's key columns, in the same order as that
            // key, because the alert's id is composite; if that key changes, this list must change
            // too.
            References(x => x.DmpChannelAlert).Columns(DmpChannelAlertMap.KEY_COLUMNS);
        }
    }
}
