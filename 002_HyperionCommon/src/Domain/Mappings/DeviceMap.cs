using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceMap : ClassMap<Device>
    {
        /// <summary>
        /// Singular like the entity; only the Group entity maps to a plural table.
        /// </summary>
        public const string TABLE_NAME = "Device";
    }
}
