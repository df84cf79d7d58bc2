using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A message that was sent to a recipient or device.
    /// </summary>
    public class SentMessage : EntityBase<Guid>
    {
        /// <summary>
        /// Length limits in characters for To, From and Subject, as for FailedMessage.
        /// </summary>
        public const int TO_MAX_LENGTH = 512;
        public const int FROM_MAX_LENGTH = 512;
        public const int SUBJECT_MAX_LENGTH = 1024;

        /// <summary>
        /// Each string property stores null for null or empty input and reads back as "".
        /// </summary>
        private string _to;
        private string _from;
        private string _subject;
        private string _content;

        /// <summary>
        /// Gets or sets the date and time (UTC) this message was sent.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        public virtual string To { get { return _to ?? ""; } set { _to = string.IsNullOrEmpty(value) ? null : value; } }

        public virtual string From { get { return _from ?? ""; } set { _from = string.IsNullOrEmpty(value) ? null : value; } }

        public virtual string Subject { get { return _subject ?? ""; } set { _subject = string.IsNullOrEmpty(value) ? null : value; } }

        public virtual string Content { get { return _content ?? ""; } set { _content = string.IsNullOrEmpty(value) ? null : value; } }

        public virtual CommsType CommsType { get; set; }

        public virtual MessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets what device this message went to.
        /// </summary>
        public virtual long DeviceId { get; set; }

        /// <summary>
        /// Gets or sets what dmp this message went to.
        /// </summary>
        public virtual Guid DmpId { get; set; }

        public SentMessage()
        {
            // The Id is generated here, before the entity is saved.
            Id = Guid.NewGuid();
            Timestamp = Constants.SENTINAL_TIMESTAMP;
            To = "";
            From = "";
            Subject = "";
            Content = "";
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
            DeviceId = 0;
            DmpId = Dmp.INVALID_ID;
        }

        protected override void Validate()
        {
        }
    }
}
