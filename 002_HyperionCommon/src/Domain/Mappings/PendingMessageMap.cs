/*
 * Maps a message waiting to be sent, with an assigned id, addressing fields capped at the entity's
 * limits, unbounded content, its types, plain device and dmp ids, and a status-command flag.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class PendingMessageMap : ClassMap<PendingMessage>
    {
        public const string TABLE_NAME = "PendingMessage";

        public PendingMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.To).Length(PendingMessage.TO_MAX_LENGTH);
            Map(x => x.From).Length(PendingMessage.FROM_MAX_LENGTH);
            Map(x => x.Subject).Length(PendingMessage.SUBJECT_MAX_LENGTH);
            Map(x => x.Content).AsStringClob();
            // RetryCount and ResendAt hold the retry state; FailedMessageRepository's Add does not
            // copy them into the failed record.
            Map(x => x.RetryCount);
            Map(x => x.ResendAt);
            Map(x => x.CommsType);
            Map(x => x.MessageType);
            Map(x => x.DeviceId);
            Map(x => x.DmpId);
            Map(x => x.IsStatusCommand);
        }
    }
}
