/*
 * Holds one received message that was kept as invalid: the device and sender it came from, its raw
 * content, extra information, its communications and message types, and when it was received and
 * processed. Text fields store null for empty values, and each new instance gets a fresh random
 * Guid as its Id.
 */
using Hyperion.Common.Core;
using System;

namespace Hyperion.Common.Domain.Entity
{
    public class InvalidMessage : EntityBase<Guid>
    {
        public const int COMMS_TYPE_MAX_LENGTH = 32;

        public const int MESSAGE_TYPE_MAX_LENGTH = 32;

        public const int RECEIVED_FROM_MAX_LENGTH = 256;

        /// <summary>
        /// These backing fields hold null in place of an empty string. The matching properties turn
        /// null back into "".
        /// </summary>
        private string _receivedFrom = null;
        private string _content = null;
        private string _information = null;

        public virtual long DeviceId { get; set; }

        public virtual DateTime ReceivedAt { get; set; }

        public virtual DateTime ProcessedAt { get; set; }

        public virtual string ReceivedFrom
        {
            get { return _receivedFrom == null ? "" : _receivedFrom; }
            set { _receivedFrom = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Content
        {
            get { return _content == null ? "" : _content; }
            set { _content = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Information
        {
            get { return _information == null ? "" : _information; }
            set { _information = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual CommsType CommsType { get; set; }

        public virtual MessageType MessageType { get; set; }

        public InvalidMessage()
        {
            Id = Guid.NewGuid();
            DeviceId = 0L;
            // Both timestamps start at the shared sentinel value instead of a real time.
            ReceivedAt = Constants.SENTINAL_TIMESTAMP;
            ProcessedAt = Constants.SENTINAL_TIMESTAMP;
            ReceivedFrom = "";
            Content = "";
            Information = "";
            // Both type fields start at Unknown until the caller sets them.
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
        }

        protected override void Validate()
        {

        }
    }
}
