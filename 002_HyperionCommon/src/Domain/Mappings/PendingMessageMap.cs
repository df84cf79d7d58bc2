using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class PendingMessageMap : ClassMap<PendingMessage>
    {
        /// <summary>
        /// FailedMessageRepository.Add(PendingMessage, reason) copies this entity's fields into a
        /// FailedMessage.
        /// </summary>
        public const string TABLE_NAME = "PendingMessage";
    }
}
