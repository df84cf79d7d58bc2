using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedMessageMap : ClassMap<ReceivedMessage>
    {
        /// <summary>
        /// Public constant so code outside the map can name the table.
        /// </summary>
        public const string TABLE_NAME = "ReceivedMessage";
    }
}
