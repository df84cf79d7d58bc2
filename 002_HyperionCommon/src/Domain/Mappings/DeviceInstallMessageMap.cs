/*
 * Maps DeviceInstallMessage with an id from NHibernate's native generator, the receive and process
 * times, and a message column capped at the entity's limit.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceInstallMessageMap : ClassMap<DeviceInstallMessage>
    {
        public const string TABLE_NAME = "DeviceInstallMessage";

        public DeviceInstallMessageMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.ReceivedAt);
            Map(x => x.ProcessedAt);
            Map(x => x.Message).Length(DeviceInstallMessage.MESSAGE_MAX_LENGTH);
        }
    }
}
