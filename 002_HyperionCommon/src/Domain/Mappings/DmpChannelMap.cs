using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelMap : ClassMap<DmpChannel>
    {
        /// <summary>
        /// Public const; its value is compiled into every assembly that uses it.
        /// </summary>
        public const string TABLE_NAME = "DmpChannel";
    }
}
