using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelAlertMap : ClassMap<DmpChannelAlert>
    {
        /// <summary>
        /// The entity and the table share the name DmpChannelAlert.
        /// </summary>
        public const string TABLE_NAME = "DmpChannelAlert";
    }
}
