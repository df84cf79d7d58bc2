/*
 * Maps a report with a native-generated id: its type, dmp and device, schema, start and end times,
 * sample and log rates, a position stored as a component, and counters for modem, SMS, GPRS, flash
 * writes, resets, battery and GPS.
 */
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReportMap : ClassMap<Report>
    {
        public const string TABLE_NAME = "Report";

        public ReportMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Type);
            References(x => x.Dmp);
            References(x => x.Device);
            // Schema is a plain column here, while CommandMap, ParameterMap and DataTypeMap map
            // Schema as a reference.
            Map(x => x.Schema);
            Map(x => x.StartTimestamp);
            Map(x => x.EndTimestamp);
            Map(x => x.SampleRate);
            Map(x => x.LogRate);
            Component(x => x.Position);
            Map(x => x.ExternalSupply);
            Map(x => x.ModemOnTime);
            Map(x => x.ModemStarts);
            Map(x => x.SmsSent);
            Map(x => x.SmsReceived);
            Map(x => x.AvgBatteryTemperature);
            Map(x => x.SensorLogs);
            Map(x => x.AvgSignalStrength);
            Map(x => x.GprsConnectionAttempts);
            Map(x => x.GprsBytesSent);
            Map(x => x.GprsBytesReceived);
            Map(x => x.FlashWrites);
            Map(x => x.DeviceResets);
            Map(x => x.BatteryInstallationTimestamp);
            Map(x => x.GpsOnTime);
            // A report's readings are saved and deleted with it.
            HasMany(x => x.Readings).Inverse().Cascade.AllDeleteOrphan();
            // Notes cascade saves and deletes, but unlike readings, removing a note from the
            // collection does not delete its row.
            HasMany(x => x.Notes).Inverse().Cascade.All();
        }
    }
}
