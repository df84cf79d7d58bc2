/*
 * Stores a received message as an entity with a Guid key, its device and Dmp links, message and
 * comms types, receive and processing times, and text fields. Each string property keeps null in
 * its field for null or empty input and returns "" when read, so callers never see null. The
 * constructor fills every property with an empty or sentinel default.
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A received message moved out of ReceivedMessage into its own table; it keeps the same
    /// columns.
    /// </summary>
    public class ReceivedMessageArchive : EntityBase<Guid>
    {
        /// <summary>
        /// Defined from ReceivedMessage's constant, so changing that limit also changes the
        /// ReceivedFrom limit here.
        /// </summary>
        public const Int32 RECEIVED_FROM_MAX_LENGTH = ReceivedMessage.RECEIVED_FROM_MAX_LENGTH;

        private String _receivedFrom;
        private String _content;
        private String _information;

        public virtual Device Device { get; set; }
        public virtual Dmp Dmp { get; set; }
        public virtual CommsType CommsType { get; set; }
        public virtual MessageType MessageType { get; set; }
        public virtual DateTime ReceivedAt { get; set; }
        public virtual DateTime ProcessedAt { get; set; }

        /// <summary>
        /// Empty is stored as null and read back as "". Content and Information behave the same
        /// way.
        /// </summary>
        public virtual String ReceivedFrom
        {
            get { return _receivedFrom ?? ""; }
            // Null input is handled like "", so the field holds either null or a non-empty string.
            set { _receivedFrom = String.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual String Content
        {
            get { return _content ?? ""; }
            set { _content = String.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual Boolean Processed { get; set; }

        public virtual String Information
        {
            get { return _information ?? ""; }
            set { _information = String.IsNullOrEmpty(value) ? null : value; }
        }

        public ReceivedMessageArchive()
        {
            // The key is created here, so each new instance already has its own Guid before it is
            // saved.
            Id = Guid.NewGuid();
            Device = null;
            Dmp = null;
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
            // Both timestamps start at the shared sentinel value until a caller sets them.
            ReceivedAt = Constants.SENTINAL_TIMESTAMP;
            ProcessedAt = Constants.SENTINAL_TIMESTAMP;
            ReceivedFrom = "";
            Content = "";
            Processed = false;
            Information = "";
        }

        protected override void Validate()
        {
        }
    }
}
