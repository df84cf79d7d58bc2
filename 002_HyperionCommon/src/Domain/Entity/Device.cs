using System;
using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Device domain entity
    /// </summary>
    public class Device : EntityBase<Int64>
    {
        /// <summary>
        /// Invalid Id value
        /// </summary>
        public const Int64 INVALID_ID = 0;

        /// <summary>
        /// Max. length of address
        /// </summary>
        public const Int32 ADDRESS_MAX_LENGTH = 512;

        /// <summary>
        /// The default number of periods before triggering an alert
        /// </summary>
        public const Int32 DEFAULT_ALERT_THRESHOLD_PERIOD = 1;

        // Private class members
        private String _address;
        /// <summary>
        /// Both fields hold null instead of empty text, so the stored value is null while the
        /// properties still read as "".
        /// </summary>
        private String _ipAddress;

        /// <summary>
        /// Gets/sets the type of device (e.g. simple, advanced, fire, etc.)
        /// </summary>
        public virtual Int16 Type { get; set; }

        /// <summary>
        /// Gets/sets the device address - max 512 chars
        /// </summary>
        public virtual String Address
        {
            get => _address ?? "";
            // Null and empty both end up stored as null.
            set => _address = String.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Gets/sets the device ip address - max 15 chars
        /// </summary>
        public virtual String IpAddress
        {
            get => _ipAddress ?? "";
            // Only "" is turned into null; null passes through unchanged, so the result matches
            // Address.
            set => _ipAddress = (value == "") ? null : value;
        }

        /// <summary>
        /// Gets/sets the last-known device geo location
        /// </summary>
        public virtual GpsPosition Position { get; set; }

        /// <summary>
        /// Gets/sets the device unique id - used with legacy equipment
        /// since the unique id is set in firmware and is not natural globally.
        /// Note these systems use a Large ID scheme (serial number) but an
        /// Uniqueip scheme (message transaction ids)
        /// </summary>
        public virtual Int32 UniqueId { get; set; }

        /// <summary>
        /// Gets/sets the device timestamp when created
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets/sets the device timestamp when last updated
        /// </summary>
        public virtual DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets/sets the AlertThresholdPeriod - defines the "number" of periods for
        /// when we should consider this device to be unresponsive
        /// </summary>
        public virtual Int32 AlertThresholdPeriod { get; set; }

        /// <summary>
        /// Gets/sets a collection of measurement points associated with this device
        /// </summary>
        public virtual IList<Dmp> MeasurementPoints { get; set; }

        /// <summary>
        /// Gets/sets a collection of reports associated with this device
        /// </summary>
        public virtual IList<Report> Reports { get; set; }

        /// <summary>
        /// Gets/sets a collection of received messages associated with this device
        /// </summary>
        public virtual IList<ReceivedMessage> ReceivedMessages { get; set; }

        /// <summary>
        /// Gets/sets a collection of notes associated with this device
        /// </summary>
        public virtual IList<DeviceNote> Notes { get; set; }

        /// <summary>
        /// Gets/sets a collection of commands this device can support
        /// </summary>
        public virtual IList<DeviceCommand> SupportedCommands { get; set; }

        /// <summary>
        /// Gets/sets a collection (default list is empty) of channel types enabled on the device
        /// </summary>
        public virtual IList<DeviceIoChannel> DeviceChannels { get; set; }

        /// <summary>
        /// Gets/sets a collection (default list is empty) of install sms messages
        /// </summary>
        public virtual IList<DeviceInstallMessage> InstallMessages { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public Device()
        {
            // A new Device fails Validate until a real serial number is assigned.
            Id = INVALID_ID;
            Type = 0;
            // Assigning String.Empty leaves both backing fields null.
            Address = String.Empty;
            IpAddress = String.Empty;
            Position = new GpsPosition();
            UniqueId = 0;
            // Both timestamps start at the sentinel value rather than a real time.
            Created = Constants.SENTINAL_TIMESTAMP;
            LastUpdated = Constants.SENTINAL_TIMESTAMP;
            AlertThresholdPeriod = DEFAULT_ALERT_THRESHOLD_PERIOD;

            // Every collection starts empty, never null, so callers can add to them without
            // checks.
            MeasurementPoints = new List<Dmp>();
            Reports = new List<Report>();
            ReceivedMessages = new List<ReceivedMessage>();
            Notes = new List<DeviceNote>();
            SupportedCommands = new List<DeviceCommand>();
            DeviceChannels = new List<DeviceIoChannel>();
            InstallMessages = new List<DeviceInstallMessage>();
        }

        /// <summary>
        /// Validate rules
        /// </summary>
        protected override void Validate()
        {
            ClearBrokenRules();

            // Any Id below 1, including INVALID_ID, breaks this rule.
            if (Id < 1)
                AddBrokenRule(new BusinessRule() { Property = "Id", Rule = "Invalid serial number (ID)" });
        }

        public virtual string GetDefaultDmpName()
        {
            // Id is zero-padded to ten digits: Id 42 gives "0000000042 " followed by latitude, a
            // comma and longitude. A longer Id is printed in full. Position must not be null.
            return $"{Id:D10} {Position.Latitude},{Position.Longitude}";
        }
    }
}
