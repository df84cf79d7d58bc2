/*
 * Entity for a message received during device installation. Its received and processed times both
 * start at Constants.SENTINAL_TIMESTAMP until they are assigned. Message keeps empty values as
 * null and reads null back as "", and Validate accepts any state.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class DeviceInstallMessage : EntityBase<int>
    {
        /// <summary>
        /// Not checked by the Message setter.
        /// </summary>
        public const int MESSAGE_MAX_LENGTH = 2048;

        private string _message;

        public virtual DateTime ReceivedAt { get; set; }
        public virtual DateTime ProcessedAt { get; set; }

        public virtual string Message
        {
            get { return _message ?? ""; }
            set { _message = string.IsNullOrEmpty(value) ? null : value; }
        }

        protected override void Validate()
        {
        }

        public DeviceInstallMessage()
        {
            ReceivedAt = Constants.SENTINAL_TIMESTAMP;
            ProcessedAt = Constants.SENTINAL_TIMESTAMP;
            Message = "";
        }
    }
}
