/*
 * Maps a system event log entry with a native-generated id, a timestamp, event and status ids as
 * plain columns, and unbounded information text.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class SystemEventLogMap : ClassMap<SystemEventLog>
    {
        public const string TABLE_NAME = "SystemEventLog";

        public SystemEventLogMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Timestamp);
            Map(x => x.SystemEventId);
            Map(x => x.SystemEventStatusId);
            Map(x => x.Information).AsStringClob();
        }
    }
}
