using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity {
    public class FailedMessage : EntityBase<Guid> {
        /// <summary>
        /// Length limits in characters for To, From and Subject; no limit constant is defined for
        /// Content or Reason.
        /// </summary>
        public const int TO_MAX_LENGTH = 512;
        public const int FROM_MAX_LENGTH = 512;
        public const int SUBJECT_MAX_LENGTH = 1024;

        /// <summary>
        /// Each string property stores null for null or empty input and reads back as "", so it
        /// never returns null.
        /// </summary>
        private string _to;
        private string _from;
        private string _subject;
        private string _content;
        private string _reason;

        /// <summary>
        /// Gets or sets the data and time (UTC) this message was received.
        /// </summary>
        public virtual DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets to whom this message was sent to.
        /// </summary>
        public virtual string To { get { return _to ?? ""; } set { _to = string.IsNullOrEmpty(value) ? null : value; } }

        /// <summary>
        /// Gets or sets to whom this message was sent from.
        /// </summary>
        public virtual string From { get { return _from ?? ""; } set { _from = string.IsNullOrEmpty(value) ? null : value; } }

        /// <summary>
        /// Gets or sets the subject of this message.
        /// </summary>
        public virtual string Subject { get { return _subject ?? ""; } set { _subject = string.IsNullOrEmpty(value) ? null : value; } }

        /// <summary>
        /// Gets or sets the content of this message.
        /// </summary>
        public virtual string Content { get { return _content ?? ""; } set { _content = string.IsNullOrEmpty(value) ? null : value; } }

        /// <summary>
        /// Gets or sets a description why this message failed.
        /// </summary>
        public virtual string Reason { get { return _reason ?? ""; } set { _reason = string.IsNullOrEmpty(value) ? null : value; } }

        /// <summary>
        /// Gets or sets the type of communications this message came from (email, web, text, telephone).
        /// </summary>
        public virtual CommsType CommsType { get; set; }

        /// <summary>
        /// Gets or sets the type of this message (text, email, file, voice, command).
        /// </summary>
        public virtual MessageType MessageType { get; set; }

        /// <summary>
        /// Gets or sets what device this message was from.
        /// </summary>
        public virtual long DeviceId { get; set; }

        /// <summary>
        /// Gets or sets what dmp this message was from.
        /// </summary>
        public virtual Guid DmpId { get; set; }

        #region Constructor

        public FailedMessage() {
            // The Id is generated here, before the entity is saved.
            Id = Guid.NewGuid();
            // Starts at the shared sentinel; the summary above expects the receive time in UTC.
            Timestamp = Core.Constants.SENTINAL_TIMESTAMP;
            To = "";
            From = "";
            Subject = "";
            Content = "";
            Reason = "";
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
            // No device or dmp by default: DeviceId 0 and DmpId Dmp.INVALID_ID, not Guid.Empty.
            DeviceId = 0;
            DmpId = Dmp.INVALID_ID;
        }

        #endregion

        protected override void Validate() {
        }
    }
}
