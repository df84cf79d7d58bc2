/*
 * Maps a message that could not be sent, with an assigned id, a timestamp, addressing fields
 * capped at the entity's limits, unbounded content and reason, and the comms and message types.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class FailedMessageMap : ClassMap<FailedMessage>
    {
        public const string TABLE_NAME = "FailedMessage";

        public FailedMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Timestamp);
            Map(x => x.To).Length(FailedMessage.TO_MAX_LENGTH);
            Map(x => x.From).Length(FailedMessage.FROM_MAX_LENGTH);
            Map(x => x.Subject).Length(FailedMessage.SUBJECT_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            Map(x => x.Reason).AsStringClob();
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            // DeviceId and DmpId are stored as plain values rather than references, so this
            // mapping declares no link to a device or dmp row.
            Map(x => x.DeviceId);
            Map(x => x.DmpId);
        }
    }
}
