/*
 * Maps an archived received message to its own table, with the same columns as ReceivedMessageMap:
 * types, times, sender, unbounded content and information, and a processed flag.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedMessageArchiveMap : ClassMap<ReceivedMessageArchive>
    {
        public const string TABLE_NAME = "ReceivedMessageArchive";

        public ReceivedMessageArchiveMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            // Here the device and dmp are references, unlike the plain ids in the sent, failed and
            // pending message maps.
            References(x => x.Device);
            References(x => x.Dmp);
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.ReceivedFrom).Length(ReceivedMessageArchive.RECEIVED_FROM_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.Processed);
            Map(x => x.Information).AsStringClob();
        }
    }
}
