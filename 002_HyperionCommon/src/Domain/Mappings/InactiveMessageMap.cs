using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class InactiveMessageMap : ClassMap<InactiveMessage>
    {
        public const string TABLE_NAME = "InactiveMessage";
    }
}
