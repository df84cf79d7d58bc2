using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceCommandMap : ClassMap<DeviceCommand>
    {
        /// <summary>
        /// Copied into referencing assemblies at compile time; rebuild them if this changes.
        /// </summary>
        public const string TABLE_NAME = "DeviceCommand";
    }
}
