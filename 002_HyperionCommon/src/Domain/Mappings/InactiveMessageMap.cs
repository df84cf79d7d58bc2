/*
 * Maps an inactive message with an assigned id, comms and message types, receive and process
 * times, a sender capped at the entity's limit, unbounded content and a plain device id.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class InactiveMessageMap : ClassMap<InactiveMessage>
    {
        public const string TABLE_NAME = "InactiveMessage";

        public InactiveMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.ReceivedFrom).Length(InactiveMessage.RECEIVED_FROM_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.DeviceId);
        }
    }
}
