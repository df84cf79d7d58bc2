using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class FailedMessageMap : ClassMap<FailedMessage>
    {
        /// <summary>
        /// Entity type that FailedMessageRepository creates records of; the table name matches it.
        /// </summary>
        public const string TABLE_NAME = "FailedMessage";
    }
}
