using System;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity {
    /// <summary>
    /// Members are virtual so NHibernate can proxy them for lazy loading.
    /// </summary>
    public class Dmp : EntityBase<Guid> {
        /// <summary>
        /// Validate enforces this limit. INVALID_ID below is a fixed non-empty Guid, so "no dmp"
        /// checks must compare with it, not Guid.Empty.
        /// </summary>
        public const int NAME_MAX_LENGTH = 512;

        // Invalid (empty / non-existant) identifier
        public static readonly Guid INVALID_ID = new Guid("3DDCD36A-B865-4449-971D-28A55A7D37D7");

        private string _name;

        /// <summary>
        /// Gets or sets the device associated with this dmp.
        /// </summary>
        public virtual Device Device { get; set; }

        /// <summary>
        /// Gets or sets the device measurement point name.
        /// </summary>
        public virtual string Name {
            // Null and empty are both stored as null and read back as "", so the getter never
            // returns null.
            get { return _name ?? ""; }
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        /// <summary>
        /// Gets or sets the gps position of this device measurement point.
        /// </summary>
        public virtual GpsPosition Position { get; set; }

        /// <summary>
        /// Gets or sets whether this device measurement point is active.
        /// </summary>
        public virtual bool Active { get; set; }

        /// <summary>
        /// Gets or sets the date and time (UTC) that this dmp was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the date and time (UTC) of this dmp's last GPA update.
        /// </summary>
        public virtual DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the date and time (UTC) that the last message was received for this dmp.
        /// </summary>
        public virtual DateTime LastMessage { get; set; }

        /// <summary>
        /// Gets or sets the date and time (UTC) of the newest report associated with this dmp.
        /// </summary>
        public virtual DateTime NewestReport { get; set; }

        /// <summary>
        /// Gets or sets whether this dmp is inside a wetness alert.
        /// </summary>
        public virtual bool InAlert { get; set; }

        /// <summary>
        /// Gets or sets a list of reports associated with this dmp.
        /// </summary>
        public virtual IList<Report> Reports { get; set; }

        /// <summary>
        /// Gets or sets a list of groups this device measurement point is a member of.
        /// </summary>
        public virtual ICollection<Group> Groups { get; set; }

        /// <summary>
        /// Gets or sets a list of fields to export from this device measurement point.
        /// </summary>
        public virtual IList<DmpExportField> ExportFields { get; set; }

        /// <summary>
        /// Gets or sets a list of notification recipients for this device measurement point,
        /// this list will be traversed to find the <see cref="MessageRecipient"/> instance
        /// that represents the specific address a message should be sent to for a specific communications type.
        /// </summary>
        public virtual ICollection<MessageRecipient> NotificationRecipients { get; set; }

        /// <summary>
        /// Gets or sets a list of received messages associated with this device measurement point.
        /// </summary>
        public virtual IList<ReceivedMessage> ReceivedMessages { get; set; }

        /// <summary>
        /// Gets or sets a list of notes associated with this device measurement point.
        /// </summary>
        public virtual IList<DmpNote> Notes { get; set; }

        /// <summary>
        /// Gets or sets a list of requests associated with this device measurement point.
        /// </summary>
        public virtual IList<DmpRequest> Requests { get; set; }

		/// <summary>
		/// Gets or sets a list of Errors associated with this device measurement point.
		/// </summary>
		public virtual IList<DmpError> DmpErrors { get; set; }

        /// <summary>
        /// Gets or sets a list of channels associated with this device measurement point.
        /// </summary>
        public virtual IList<DmpChannel> Channels { get; set; }

        /// <summary>
        /// Gets or sets a list of queued commands to send to this device measurement point.
        /// </summary>
        public virtual IList<DmpCommand> Commands { get; set; }

        #region Constructor

        public Dmp() {
            // The Id is generated here, so a new Dmp has its identifier before it is saved.
            Id = Guid.NewGuid();
            Device = null;
            Name = "";
            Position = new GpsPosition();
            Active = false;
            // All four timestamps start at the same SENTINAL_TIMESTAMP, so an untouched one equals
            // that constant.
            Created = Core.Constants.SENTINAL_TIMESTAMP;
            LastUpdated = Core.Constants.SENTINAL_TIMESTAMP;
            LastMessage = Core.Constants.SENTINAL_TIMESTAMP;
            NewestReport = Core.Constants.SENTINAL_TIMESTAMP;
            InAlert = false;
            // Collections start empty so callers can add without null checks; Groups and
            // NotificationRecipients are sets and drop items that compare equal.
            Channels = new List<DmpChannel>();
            Commands = new List<DmpCommand>();
            Reports = new List<Report>();
            Groups = new HashSet<Group>();
            ExportFields = new List<DmpExportField>();
            NotificationRecipients = new HashSet<MessageRecipient>();
            ReceivedMessages = new List<ReceivedMessage>();
            Notes = new List<DmpNote>();
            Requests = new List<DmpRequest>();
			DmpErrors = new List<DmpError>();
        }

        #endregion

        protected override void Validate() {
            // Cleared first so validating again does not pile up rules from an earlier run.
            ClearBrokenRules();

            // Device
            if (Device == null) {
                // There is no return here, so a missing device is reported together with any name
                // problem.
                AddBrokenRule(new BusinessRule {
                    Property = "Device",
                    Rule = "Device Measurement Point has no device"
                });
            }

            // Name
            if (Name == null) {
                AddBrokenRule(new BusinessRule {
                    Property = "Name",
                    Rule = "Name is null"
                });

                // Only the first name problem is reported; the later name checks are skipped.
                return;
            }

            // A 513-character name fails; exactly 512 passes.
            if (Name.Length > NAME_MAX_LENGTH) {
                AddBrokenRule(new BusinessRule {
                    Property = "Name",
                    Rule = string.Format("The name is too long (max {0} characters)", NAME_MAX_LENGTH)
                });

                return;
            }

            if (Name.Length == 0) {
                AddBrokenRule(new BusinessRule {
                    Property = "Name",
                    Rule = "Name cannot be empty"
                });
            }
        }

        /// <summary>
        /// Returns INVALID_ID for a null dmp, so callers get a Guid without a null check.
        /// </summary>
        public static Guid GetSafeId(Dmp dmp) {
            if (dmp != null) {
                return dmp.Id;
            }
            return INVALID_ID;
        }
    }
}
