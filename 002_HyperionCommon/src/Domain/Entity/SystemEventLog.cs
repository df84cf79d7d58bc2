using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One occurrence of a system event from the system schema, with its status at that time.
    /// </summary>
    public class SystemEventLog : EntityBase<int>
    {
        private string _information;

        /// <summary>
        /// Date and time (UTC) the event occurred.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        /// <summary>
        /// Id of the system event, as listed in the schema's SystemEvents.
        /// </summary>
        public virtual int SystemEventId { get; set; }

        /// <summary>
        /// Id of the event's status, as listed in the schema's SystemEventStatuses.
        /// </summary>
        public virtual int SystemEventStatusId { get; set; }

        /// <summary>
        /// Details of this occurrence. Empty is stored as null and read back as "".
        /// </summary>
        public virtual string Information
        {
            get { return _information ?? ""; }
            set { _information = string.IsNullOrEmpty(value) ? null : value; }
        }

        public SystemEventLog()
        {
            Timestamp = Constants.SENTINAL_TIMESTAMP;
            SystemEventId = 0;
            SystemEventStatusId = 0;
            Information = "";
        }

        protected override void Validate()
        {
        }
    }
}
