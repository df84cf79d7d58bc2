using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelAlertChangeMap : ClassMap<DmpChannelAlertChange>
    {
        /// <summary>
        /// Separate from DmpChannelAlert, which has its own table constant.
        /// </summary>
        public const string TABLE_NAME = "DmpChannelAlertChange";
    }
}
