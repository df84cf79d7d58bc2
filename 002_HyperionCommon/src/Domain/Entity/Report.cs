/*
 * Report entity for a DMP and a device over a time span. It holds readings, notes, a GPS position
 * and device counters such as modem, SMS, GPRS, flash and reset figures. The constructor sets an
 * Id of 0, an Unknown type, sentinel start and end timestamps and empty lists. Counters the
 * constructor does not set start at their type default of zero. Validate adds no rules, and
 * ToString summarises the report by start date, type and reading count.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class Report : EntityBase<long>
    {
        public const long INVALID_ID = 0;

        public virtual ReportTypeId Type { get; set; }

        public virtual Dmp Dmp { get; set; }

        public virtual Device Device { get; set; }

        public virtual int Schema { get; set; }

        public virtual DateTime StartTimestamp { get; set; }

        public virtual DateTime EndTimestamp { get; set; }

        public virtual int SampleRate { get; set; }

        public virtual int LogRate { get; set; }

        public virtual GpsPosition Position { get; set; }

        public virtual IList<Reading> Readings { get; set; }

        public virtual int ExternalSupply { get; set; }

        public virtual long ModemOnTime { get; set; }

        public virtual int ModemStarts { get; set; }

        public virtual int SmsSent { get; set; }

        public virtual int SmsReceived { get; set; }

        // SHORT because so it will adapt to negative temperatures.
        public virtual short AvgBatteryTemperature { get; set; }

        public virtual long SensorLogs { get; set; }

        public virtual byte AvgSignalStrength { get; set; }

        public virtual long GprsConnectionAttempts { get; set; }

        public virtual long GprsBytesSent { get; set; }

        public virtual long GprsBytesReceived { get; set; }

        public virtual long FlashWrites { get; set; }

        public virtual int DeviceResets { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts at DateTime.MinValue rather than the
        /// sentinel used for StartTimestamp and EndTimestamp.
        /// </summary>
        public virtual DateTime BatteryInstallationTimestamp { get; set; }

        public virtual long GpsOnTime { get; set; }

        public virtual IList<ReportNote> Notes { get; set; }

        public Report()
        {
            Id = INVALID_ID;
            Type = ReportTypeId.Unknown;
            Dmp = null;
            Device = null;
            Schema = 0;
            StartTimestamp = Constants.SENTINAL_TIMESTAMP;
            EndTimestamp = Constants.SENTINAL_TIMESTAMP;
            SampleRate = 0;
            LogRate = 0;
            Position = new GpsPosition();
            Readings = new List<Reading>();
            Notes = new List<ReportNote>();
        }

        protected override void Validate()
        {

        }

        public override string ToString()
        {
            int count = Readings.Count;
            // The date is shown as dd MMM yyyy. A count of 1 gives "Reading"; any other count,
            // zero included, gives "Readings".
            return string.Format("{0} {1} ({2} {3})", StartTimestamp.ToString("dd MMM yyyy"), Type, count, (count == 1 ? "Reading" : "Readings"));
        }
    }
}
