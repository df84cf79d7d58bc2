/*
 * Alert entity keyed by a composite of DMP channel, alert threshold type and offset. It carries an
 * exchange status, a last-update time and author, a retry count, a value and a collection of
 * changes. The parameterless constructor fills these from Constants and defaults and creates an
 * empty change list. The three-argument constructor chains to it and then fills in the id parts.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpChannelAlert : EntityBase<DmpChannelAlertId>
    {
        private string _lastUpdatedBy;

        public virtual ExchangeStatusId Status { get; set; }

        public virtual DateTime LastUpdated { get; set; }

        /// <summary>
        /// Empty input is stored as null and null reads back as empty, so callers never get null
        /// from this property.
        /// </summary>
        public virtual string LastUpdatedBy { get { return (_lastUpdatedBy != null) ? _lastUpdatedBy : ""; } set { _lastUpdatedBy = (string.IsNullOrEmpty(value) ? (null) : (value)); } }

        public virtual int RetryCount { get; set; }

        public virtual float Value { get; set; }

        public virtual ICollection<DmpChannelAlertChange> Changes { get; set; }

        public DmpChannelAlert()
        {
            Id = new DmpChannelAlertId();

            Status = ExchangeStatusId.Unknown;
            LastUpdatedBy = "";
            LastUpdated = Constants.SENTINAL_TIMESTAMP;
            RetryCount = Constants.DEFAULT_RETRY_COUNT;
            Value = 0F;
            Changes = new List<DmpChannelAlertChange>();
        }

        /// <summary>
        /// The argument order here is channel, offset, type, while DmpChannelAlertId's constructor
        /// takes type before offset.
        /// </summary>
        public DmpChannelAlert(DmpChannel dmpChannel, int offset, AlertThresholdType alertThresholdType)
            : this()
        {
            Id.DmpChannel = dmpChannel;
            Id.Type = alertThresholdType;
            Id.Offset = offset;
        }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }
    }

    public class DmpChannelAlertId
    {
        public DmpChannel DmpChannel { get; set; }

        public AlertThresholdType Type { get; set; }

        public int Offset { get; set; }

        public DmpChannelAlertId()
        {
            DmpChannel = null;
            Type = AlertThresholdType.Unknown;
            Offset = 0;
        }

        public DmpChannelAlertId(DmpChannel dmpChannel, AlertThresholdType type, int offset)
        {
            DmpChannel = dmpChannel;
            Type = type;
            Offset = offset;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DmpChannelAlertId id = obj as DmpChannelAlertId;

            if (id == null)
            {
                return false;
            }

            // Channels are matched by their Id rather than by reference. Two ids built from
            // separately loaded copies of the same channel, with the same threshold type and
            // offset, are therefore equal.
            return DmpChannel.Id.Equals(id.DmpChannel.Id) && Type == id.Type && Offset == id.Offset;
        }

        public override int GetHashCode()
        {
            // XOR of the hashes of the same three parts that Equals compares, so ids that are
            // equal also hash alike.
            return (DmpChannel.Id.GetHashCode()) ^ Type.GetHashCode() ^ Offset.GetHashCode();
        }
    }
}
