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

        public DeviceMap()
        {
            Table(TABLE_NAME);
            // The id is the device's serial number.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Type);
            Map(x => x.Address).Length(Device.ADDRESS_MAX_LENGTH);
            Map(x => x.IpAddress).Length(Constants.IP_ADDRESS_MAX_LENGTH);
            Component(x => x.Position);
            Map(x => x.UniqueId);
            Map(x => x.Created);
            Map(x => x.LastUpdated);
            Map(x => x.AlertThresholdPeriod);
            // Measurement points, reports and received messages are saved through their own repositories;
            // the rest belongs to the device and is saved and deleted with it.
            HasMany(x => x.MeasurementPoints).Inverse();
            HasMany(x => x.Reports).Inverse();
            HasMany(x => x.ReceivedMessages).Inverse();
            HasMany(x => x.Notes).Inverse().Cascade.All();
            HasMany(x => x.SupportedCommands).Inverse().Cascade.All();
            HasMany(x => x.DeviceChannels).Inverse().Cascade.All();
            HasMany(x => x.InstallMessages).Cascade.All();
        }
    }
}
