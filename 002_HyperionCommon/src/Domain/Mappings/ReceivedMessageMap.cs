/*
 * Maps a message received from a device, with comms and message types, receive and process times,
 * a sender capped at the entity's limit, unbounded content and information, and a processed flag.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedMessageMap : ClassMap<ReceivedMessage>
    {
        public const string TABLE_NAME = "ReceivedMessage";

        public ReceivedMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            // DeviceMap and DmpMap map their ReceivedMessages collections as inverse, so these two
            // references write the foreign keys.
            References(x => x.Device);
            References(x => x.Dmp);
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.ReceivedFrom).Length(ReceivedMessage.RECEIVED_FROM_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.Processed);
            Map(x => x.Information).AsStringClob();
        }
    }
}
