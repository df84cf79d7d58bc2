/*
 * Maps DeviceCommand with a composite key of the device, stored in DeviceId, and a plain CommandId
 * value; because no Command is referenced, DeviceCommandRepository loads Command rows with a
 * second query.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceCommandMap : ClassMap<DeviceCommand>
    {
        public const string TABLE_NAME = "DeviceCommand";

        public DeviceCommandMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyReference(k => k.Device, "DeviceId")
                .KeyProperty(k => k.CommandId);
        }
    }
}
