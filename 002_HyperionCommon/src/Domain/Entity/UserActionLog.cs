using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One action taken by a user, such as a login or a schema import.
    /// </summary>
    public class UserActionLog : EntityBase<int>
    {
        private string _username;
        private string _ipAddress;
        private string _information;

        /// <summary>
        /// Date and time (UTC) of the action.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        public virtual UserActionId Action { get; set; }

        /// <summary>
        /// Empty is stored as null and read back as "". IpAddress and Information behave the same
        /// way.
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

        public virtual string Information
        {
            get { return _information ?? ""; }
            set { _information = string.IsNullOrEmpty(value) ? null : value; }
        }

        public UserActionLog()
        {
            Timestamp = Constants.SENTINAL_TIMESTAMP;
            Action = UserActionId.Unknown;
            Username = "";
            IpAddress = "";
            Information = "";
        }

        protected override void Validate()
        {
        }
    }
}
