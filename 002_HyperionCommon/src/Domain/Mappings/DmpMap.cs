/*
 * Maps a dmp with an assigned id, its device, a name, a position stored as a component in the same
 * row, an active flag, timestamps and an alert flag; its collections differ in which side writes
 * them and what cascades.
 */
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpMap : ClassMap<Dmp>
    {
        public const string TABLE_NAME = "Dmp";

        public DmpMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            References(x => x.Device);
            Map(x => x.Name).Length(Dmp.NAME_MAX_LENGTH);
            Component(x => x.Position);
            Map(x => x.Active);
            Map(x => x.Created);
            Map(x => x.LastUpdated);
            Map(x => x.LastMessage);
            Map(x => x.NewestReport);
            Map(x => x.InAlert);
            // Reports and received messages are saved through their own repositories; the rest belongs to
            // the dmp and is saved and deleted with it.
            HasMany(x => x.Reports).Inverse();
            HasMany(x => x.ReceivedMessages).Inverse();
            // This side writes membership into GroupMap's link table because GroupMap's side is
            // inverse; AsSet holds the groups unordered, with no duplicates.
            HasManyToMany(x => x.Groups).Table(GroupMap.MEMBER_TABLE_NAME).AsSet();
            // Inverse, so the recipient links are written by MessageRecipientMap's Dmps
            // collection, which uses the same AlertRecipient table.
            HasManyToMany(x => x.NotificationRecipients).Table(AlertRecipient.TABLE_NAME).AsSet().Inverse();
            // Export fields match on DeviceMeasurementPointId, the first column of
            // DmpExportFieldMap's composite key.
            HasMany(x => x.ExportFields).KeyColumn("DeviceMeasurementPointId").Inverse().Cascade.All();
            HasMany(x => x.Notes).Inverse().Cascade.All();
            HasMany(x => x.Requests).Inverse().Cascade.All();
            HasMany(x => x.DmpErrors).Inverse().Cascade.All();
            HasMany(x => x.Channels).Inverse().Cascade.All();
            HasMany(x => x.Commands).Inverse().Cascade.All();
        }
    }
}
