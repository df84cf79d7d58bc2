/*
 * Maps a message recipient with a comb GUID id, a comms type, name, address and default alert
 * flag, plus the dmps it is linked to through the AlertRecipient table.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class MessageRecipientMap : ClassMap<MessageRecipient>
    {
        public const string TABLE_NAME = "MessageRecipient";

        private const string UQ_NO_DUPLICATE_ADDRESSES = "UQ_NO_DUP_ADDR";

        public MessageRecipientMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.GuidComb();
            // CommsType and Address share the unique key UQ_NO_DUPLICATE_ADDRESSES, so an address
            // can appear once for each comms type, for example once as Sms and once as Email, but
            // never twice as Sms.
            Map(x => x.CommsType).Not.Nullable().UniqueKey(UQ_NO_DUPLICATE_ADDRESSES);
            Map(x => x.Name).Length(MessageRecipient.NAME_MAX_LENGTH);
            Map(x => x.Address).Length(MessageRecipient.ADDRESS_MAX_LENGTH).UniqueKey(UQ_NO_DUPLICATE_ADDRESSES);
            Map(x => x.ReceiveAllAlertsByDefault);
            // The owning side of the link that DmpMap maps as inverse.
            HasManyToMany(x => x.Dmps).Table(AlertRecipient.TABLE_NAME).AsSet();
        }
    }
}
