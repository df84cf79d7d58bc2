/*
 * Maps stored invalid messages with an assigned id, a plain device id, receive and process times,
 * a sender capped at the entity's limit, and unbounded content and information; the map is
 * internal to its assembly.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// Invalid Message Store
    /// </summary>
    internal class InvalidMessageMap : ClassMap<InvalidMessage>
    {
        public const string TABLE_NAME = "InvalidMessage";

        public InvalidMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.DeviceId);
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.ReceivedFrom).Length(InvalidMessage.RECEIVED_FROM_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.Information).AsStringClob();
            // The CommsType and MessageType columns are sized from InvalidMessage's own constants,
            // which the other message maps here do not set.
            Map(x => x.CommsType).Length(InvalidMessage.COMMS_TYPE_MAX_LENGTH);
            Map(x => x.MessageType).Length(InvalidMessage.MESSAGE_TYPE_MAX_LENGTH);
        }
    }
}
