using System;
using System.Linq;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Represents an InactiveMessage entity
    /// </summary>
    public class InactiveMessage : EntityBase<Guid>
    {
        /// <summary>
        /// The max. length of a description string
        /// </summary>
        public const Int32 RECEIVED_FROM_MAX_LENGTH = 256;

        // Private member for data crunching
        private String _receivedFrom;
        /// <summary>
        /// Null stands for no value in storage; both getters return "" in its place.
        /// </summary>
        private String _content;

        /// <summary>
        /// Gets/sets the type of communication mechanism used to receive the message
        /// </summary>
        public virtual CommsType CommsType { get; set; }

        /// <summary>
        /// Gets/sets the message type
        /// </summary>
        public virtual MessageType MessageType { get; set; }

        /// <summary>
        /// Gets/sets the timestamp the message was received at
        /// </summary>
        public virtual DateTime ReceivedAt { get; set; }

        /// <summary>
        /// Gets/sets the timestamp the message was processed at
        /// </summary>
        public virtual DateTime ProcessedAt { get; set; }

        /// <summary>
        /// The address the message was received from - can be null
        /// </summary>
        public virtual String ReceivedFrom
        {
            get => _receivedFrom ?? "";
            set => _receivedFrom = String.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// The content of the message - can be null
        /// </summary>
        public virtual String Content
        {
            get => _content ?? "";
            set => _content = String.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// The device Id the message references - default is 0L
        /// </summary>
        public virtual Int64 DeviceId { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public InactiveMessage()
        {
            // The Guid key is generated here, not by the database, so the entity has an Id before
            // it is saved.
            Id = Guid.NewGuid();
            // ProcessedAt is not set here and stays DateTime.MinValue until assigned.
            ReceivedAt = Constants.SENTINAL_TIMESTAMP;
            ReceivedFrom = "";
            Content = "";
            DeviceId = 0L;
            CommsType = CommsType.Unknown;
            MessageType = MessageType.Unknown;
        }

        /// <summary>
        /// Validate rules
        /// </summary>
        protected override void Validate()
        {
        }

        /// <summary>
        /// Override the string implementation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Content prints as empty text, never "null", because its getter replaces null with
            // "".
            return $"{DeviceId} {ReceivedAt} => {Content}";
        }
    }
}
