/*
 * Maps a sent message with an assigned id, a timestamp, addressing fields capped at the entity's
 * limits, unbounded content, comms and message types, and plain device and dmp ids, like
 * FailedMessageMap but with no reason.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class SentMessageMap : ClassMap<SentMessage>
    {
        public const string TABLE_NAME = "SentMessage";

        public SentMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Timestamp);
            Map(x => x.To).Length(SentMessage.TO_MAX_LENGTH);
            Map(x => x.From).Length(SentMessage.FROM_MAX_LENGTH);
            Map(x => x.Subject).Length(SentMessage.SUBJECT_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            Map(x => x.DeviceId);
            Map(x => x.DmpId);
        }
    }
}
