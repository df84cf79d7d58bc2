using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class SentMessageMap : ClassMap<SentMessage>
    {
        /// <summary>
        /// Separate from ReceivedMessage; sent and received messages keep their own tables.
        /// </summary>
        public const string TABLE_NAME = "SentMessage";
    }
}
