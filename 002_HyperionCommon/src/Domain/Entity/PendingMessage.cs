/*
 * Entity for an outgoing message waiting to be sent. It holds address, subject and content, the
 * scheduling fields RetryCount and ResendAt, and the routing fields CommsType, MessageType,
 * DeviceId and DmpId. Text properties keep empty values as null and read null back as "". The
 * constructor assigns a fresh Guid, sets both type enums to Unknown, ResendAt to
 * Constants.SENTINAL_TIMESTAMP, DeviceId to 0 and DmpId to Dmp.INVALID_ID.
 * PendingMessageRepository selects messages by ResendAt, and SmtpEmailCommunicationsSender reads
 * To, Subject and Content.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class PendingMessage : EntityBase<Guid>
    {
        /// <summary>
        /// Not checked by the setters.
        /// </summary>
        public const int TO_MAX_LENGTH = 512;
        public const int FROM_MAX_LENGTH = 512;
        public const int SUBJECT_MAX_LENGTH = 1024;

        private string _to;
        private string _from;
        private string _subject;
        private string _content;

        public virtual string To
        {
            get { return _to ?? ""; }
            set { _to = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string From
        {
            get { return _from ?? ""; }
            set { _from = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Subject
        {
            get { return _subject ?? ""; }
            set { _subject = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Content
        {
            get { return _content ?? ""; }
            set { _content = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual int RetryCount { get; set; }
        /// <summary>
        /// GetPendingMessages compares this with DateTime.UtcNow, so it is read as a UTC time.
        /// </summary>
        public virtual DateTime ResendAt { get; set; }
        public virtual CommsType CommsType { get; set; }
        public virtual MessageType MessageType { get; set; }
        public virtual long DeviceId { get; set; }
        public virtual Guid DmpId { get; set; }
        public virtual bool IsStatusCommand { get; set; }

        public PendingMessage()
        {
            Id = Guid.NewGuid();
            To = "";
            From = "";
            Subject = "";
            Content = "";
            RetryCount = 0;
            ResendAt = Constants.SENTINAL_TIMESTAMP;
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
            DeviceId = 0;
            DmpId = Dmp.INVALID_ID;
            IsStatusCommand = false;
        }

        public override string ToString()
        {
            // Includes the full Content but not From or Subject.
            return string.Format("To={0},CommsType={1},MessageType={2},IsStatusCommand={3},Content={4}", To, CommsType, MessageType, IsStatusCommand, Content);
        }

        protected override void Validate()
        {
        }
    }
}
