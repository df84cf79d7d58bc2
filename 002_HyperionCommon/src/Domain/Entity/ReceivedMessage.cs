/*
 * Records one incoming message: where it came from, its content, the device or DMP it concerns,
 * its comms and message type, when it arrived and whether and when it was processed. The Guid key
 * is assigned at construction, so a new instance has an id before it is stored. String properties
 * store empty text as null and read it back as "".
 */
using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <remarks>
    /// T is Guid to separate between messages to the Control Center
    /// through the HTTP/Gateway service and messages to the Domain
    /// Managers themselves
    /// </remarks>
    public class ReceivedMessage : EntityBase<Guid>
    {
        public const Int32 RECEIVED_FROM_MAX_LENGTH = 256;

        #region Private Field(s)

        private String _receivedFrom = null;
        private String _content = null;
        private String _information = null;

        #endregion

        #region Public Properties

        public virtual Device Device { get; set; }
        public virtual Dmp Dmp { get; set; }
        public virtual CommsType CommsType { get; set; }
        public virtual MessageType MessageType { get; set; }
        public virtual DateTime ReceivedAt { get; set; }
        public virtual DateTime ProcessedAt { get; set; }
        public virtual String ReceivedFrom
        {
            get
            {
                return (this._receivedFrom == null) ? "" : this._receivedFrom;
            }
            set
            {
                this._receivedFrom = String.IsNullOrEmpty(value) ? null : value;
            }
        }
        public virtual String Content
        {
            get
            {
                return (this._content == null) ? "" : this._content;
            }
            set
            {
                this._content = String.IsNullOrEmpty(value) ? null : value;
            }
        }
        public virtual Boolean Processed { get; set; }
        public virtual String Information
        {
            get
            {
                return (this._information == null) ? "" : this._information;
            }
            set
            {
                this._information = String.IsNullOrEmpty(value) ? null : value;
            }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Device and Dmp start null, and both timestamps start at the sentinel value, until
        /// callers assign them.
        /// </summary>
        public ReceivedMessage()
        {
            this.Id = Guid.NewGuid();
            this.Device = null;
            this.Dmp = null;
            this.CommsType = CommsType.Unknown;
            this.MessageType = MessageType.Unknown;
            this.ReceivedAt = Constants.SENTINAL_TIMESTAMP;
            this.ProcessedAt = Constants.SENTINAL_TIMESTAMP;
            this.ReceivedFrom = "";
            this.Content = "";
            this.Processed = false;
            this.Information = "";
        }

        #endregion

        #region Validation

        /// <summary>
        /// Clears earlier results first so repeated validation does not pile up rules. Only
        /// ReceivedFrom is checked: for example, a 300-character value exceeds the 256 limit and
        /// records one broken rule.
        /// </summary>
        protected override void Validate()
        {
            ClearBrokenRules();

            if (this.ReceivedFrom.Length > RECEIVED_FROM_MAX_LENGTH)
            {
                AddBrokenRule("ReceivedFrom", String.Format("ReceivedFrom is too long (max. {0})", RECEIVED_FROM_MAX_LENGTH));
            }
        }

        #endregion
    }
}
