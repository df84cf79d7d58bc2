using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One change a user made to a DmpChannelAlert's threshold value.
    /// </summary>
    public class DmpChannelAlertChange : EntityBase<Guid>
    {
        private string _username;
        private string _ipAddress;

        /// <summary>
        /// Date and time (UTC) of the change.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        /// <summary>
        /// Empty is stored as null and read back as "", as is IpAddress.
        /// </summary>
        public virtual string Username
        {
            get { return _username ?? ""; }
            set { _username = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string IpAddress
        {
            get { return _ipAddress ?? ""; }
            set { _ipAddress = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual float OldValue { get; set; }

        public virtual float NewValue { get; set; }

        public virtual DmpChannelAlert DmpChannelAlert { get; set; }

        public DmpChannelAlertChange()
        {
            Id = Guid.NewGuid();
            Timestamp = Constants.SENTINAL_TIMESTAMP;
            Username = "";
            IpAddress = "";
            OldValue = 0F;
            NewValue = 0F;
            DmpChannelAlert = null;
        }

        protected override void Validate()
        {
        }
    }
}
