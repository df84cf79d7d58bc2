/*
 * Maps a user action log entry with a native-generated id, a timestamp, the action, a username and
 * IP address at the shared Constants limits, and unbounded information text.
 */
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class UserActionLogMap : ClassMap<UserActionLog>
    {
        public const string TABLE_NAME = "UserActionLog";

        public UserActionLogMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Timestamp);
            Map(x => x.Action);
            Map(x => x.Username).Length(Constants.USERNAME_MAX_LENGTH);
            Map(x => x.IpAddress).Length(Constants.IP_ADDRESS_MAX_LENGTH);
            Map(x => x.Information).AsStringClob();
        }
    }
}
