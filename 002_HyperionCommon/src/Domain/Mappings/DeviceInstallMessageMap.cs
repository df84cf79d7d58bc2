using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceInstallMessageMap : ClassMap<DeviceInstallMessage>
    {
        /// <summary>
        /// The table name equals the entity name, following the pattern of these maps.
        /// </summary>
        public const string TABLE_NAME = "DeviceInstallMessage";
    }
}
