using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class MessageRecipientMap : ClassMap<MessageRecipient>
    {
        public const string TABLE_NAME = "MessageRecipient";

        /// <summary>
        /// Private, so the unique constraint's name is known only inside this map.
        /// </summary>
        private const string UQ_NO_DUPLICATE_ADDRESSES = "UQ_NO_DUP_ADDR";
    }
}
