/*
 * Models one value at an offset within a DMP status, keyed by DmpStatusValueId, which is the
 * owning DmpStatus plus an offset. It also carries Value and CurrentValue text, an exchange
 * status, a last-updated time, a retry count and a list of change records. String properties keep
 * empty text as null internally but hand back an empty string, and AddChange appends audit records
 * that point back to the value. Members are virtual so that proxy subclasses, such as
 * NHibernate's, can override them.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpStatusValue : EntityBase<DmpStatusValueId>
    {
        public const Int32 VALUE_MAX_LENGTH = 1024;
        public const Int32 ADDITIONAL_INFORMATION_MAX_LENGTH = 1024;
        
        #region Private Field(s)

        /// <summary>
        /// These fields hold null rather than an empty string: the setters turn both "" and null
        /// into null, and the getters turn null back into "".
        /// </summary>
        private String _value = null;
        private String _currentValue = null;
        private String _additionalInformation = null;

        #endregion

        #region Public Properties

        public virtual ExchangeStatusId Status { get; set; }
        /// <summary>
        /// Example: setting Value to "" stores null in _value, and reading Value then returns "",
        /// so callers get an empty string instead of null.
        /// </summary>
        public virtual String Value
        {
            get
            {
                return (this._value == null) ? "" : this._value;
            }
            set
            {
                this._value = String.IsNullOrEmpty(value) ? null : value;
            }
        }
        public virtual String CurrentValue
        {
            get
            {
                return (this._currentValue == null) ? "" : this._currentValue;
            }
            set
            {
                this._currentValue = String.IsNullOrEmpty(value) ? null : value;
            }
        }
        public virtual DateTime LastUpdated { get; set; }
        public virtual String AdditionalInformation
        {
            get
            {
                return (this._additionalInformation == null) ? "" : this._additionalInformation;
            }
            set
            {
                this._additionalInformation = String.IsNullOrEmpty(value) ? null : value;
            }
        }
        public virtual Int32 RetryCount { get; set; }
        public virtual ICollection<DmpStatusValueChange> Changes { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts in a known state: empty strings, Unknown status, the sentinel timestamp, the
        /// default retry count and an empty Changes list, so AddChange works on a new instance.
        /// </summary>
        public DmpStatusValue()
        {
            this.Id = new DmpStatusValueId();
            this.Value = "";
            this.CurrentValue = "";
            this.Status = ExchangeStatusId.Unknown;
            this.LastUpdated = Constants.SENTINAL_TIMESTAMP;
            this.AdditionalInformation = "";
            this.RetryCount = Constants.DEFAULT_RETRY_COUNT;
            this.Changes = new List<DmpStatusValueChange>();
        }

        public DmpStatusValue(DmpStatus dmpStatus, Int32 offset)
            : this()
        {
            this.Id.DmpStatus = dmpStatus;
            this.Id.Offset = offset;
        }

        /// <summary>
        /// Same as the two-argument form but also sets Value; a null or "" value ends up stored as
        /// null.
        /// </summary>
        public DmpStatusValue(DmpStatus dmpStatus, Int32 offset, String value)
            : this()
        {
            this.Id.DmpStatus = dmpStatus;
            this.Id.Offset = offset;
            this.Value = value;
        }

        #endregion

        #region Validation

        protected override void Validate()
        {
            
        }

        /// <summary>
        /// Walks the DmpStatus, DmpCommand, Dmp, Command and Parameter ids, so every link in that
        /// chain must be set, or this throws NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Dmp={0},Command={1},Parameter={2},Offset={3}",
                                       this.Id.DmpStatus.Id.DmpCommand.Id.Dmp.Id,
                                       this.Id.DmpStatus.Id.DmpCommand.Id.Command.Id,
                                       this.Id.DmpStatus.Id.Parameter.Id,
                                       this.Id.Offset);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Records who made the change and from which address, stamped with UtcNow, and adds it to
        /// Changes with a back reference to this value. Value itself is not altered here.
        /// </summary>
        public virtual void AddChange(String username, String ipAddress, String oldValue, String newValue)
        {
            DmpStatusValueChange statusValueChange = new DmpStatusValueChange()
            {
                Timestamp = DateTime.UtcNow,
                Username = username,
                IpAddress = ipAddress,
                OldValue = oldValue,
                NewValue = newValue,
                DmpStatusValue = this
            };

            this.Changes.Add(statusValueChange);
        }

        #endregion
    }

    public class DmpStatusValueId
    {
        public DmpStatus DmpStatus { get; set; }
        public Int32 Offset { get; set; }

        public DmpStatusValueId()
        {
            this.DmpStatus = null;
            this.Offset = 0;
        }

        /// <summary>
        /// Builds a new DmpStatus from the command and parameter rather than taking an existing
        /// one.
        /// </summary>
        public DmpStatusValueId(DmpCommand dmpCommand, Parameter parameter, Int32 offset)
            : this()
        {
            this.DmpStatus = new DmpStatus(dmpCommand, parameter);
            this.Offset = offset;
        }

        #region Equals and GetHashCode

        /// <summary>
        /// Delegates to the DmpStatus id's Equals plus the offset, so ids over distinct DmpStatus
        /// objects with equal keys compare equal. DmpStatus must be non-null on both sides.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return (false);

            DmpStatusValueId comparee = obj as DmpStatusValueId;
            if (comparee == null)
                return (false);

            return
                this.DmpStatus.Id.Equals(comparee.DmpStatus.Id) &&
                this.Offset == comparee.Offset;
        }

        public override int GetHashCode()
        {
            return this.DmpStatus.Id.GetHashCode() ^ this.Offset.GetHashCode();
        }

        #endregion
    }
}
