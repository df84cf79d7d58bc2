/*
 * Maps DeviceIoChannel with a three-part key of the device in DeviceId, the channel number and the
 * channel id, so one device can list a channel number with different channel ids.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceIoChannelMap : ClassMap<DeviceIoChannel>
    {
        public const string TABLE_NAME = "DeviceIoChannel";

        public DeviceIoChannelMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyReference(k => k.Device, "DeviceId")
                .KeyProperty(k => k.ChannelNumber)
                .KeyProperty(k => k.ChannelId);
        }
    }
}
