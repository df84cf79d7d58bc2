using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One change a user made to a DmpStatusValue: who, from where, and the old and new value.
    /// </summary>
    public class DmpStatusValueChange : EntityBase<Guid>
    {
        private string _username;
        private string _ipAddress;
        private string _oldValue;
        private string _newValue;

        /// <summary>
        /// Date and time (UTC) of the change.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        /// <summary>
        /// Empty is stored as null and read back as "". The other strings behave the same way.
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

        public virtual string OldValue
        {
            get { return _oldValue ?? ""; }
            set { _oldValue = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string NewValue
        {
            get { return _newValue ?? ""; }
            set { _newValue = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual DmpStatusValue DmpStatusValue { get; set; }

        public DmpStatusValueChange()
        {
            Id = Guid.NewGuid();
            Timestamp = Constants.SENTINAL_TIMESTAMP;
            Username = "";
            IpAddress = "";
            OldValue = "";
            NewValue = "";
            DmpStatusValue = null;
        }

        protected override void Validate()
        {
        }
    }
}
