/*
 * Describes a message recipient: its communications type, name and address, whether it gets all
 * alerts by default, and a many-to-many set of Dmp objects mapped through AlertRecipient. Name and
 * address store null for empty input and read back as empty strings.
 */
using Hyperion.Common.Core;
using Hyperion.Common.ORM.Attribute;
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
    public class MessageRecipient : EntityBase<Guid>
    {
        /// <summary>
        /// Maximum length of name field
        /// </summary>
        public const int NAME_MAX_LENGTH = 128;

        public const int ADDRESS_MAX_LENGTH = 512;

        private string _name = null;
        private string _address = null;

        [NotNull]
        public virtual CommsType CommsType { get; set; }

        public virtual string Name
        {
            get { return _name == null ? "" : _name; }
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Address
        {
            get { return _address == null ? "" : _address; }
            set { _address = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual bool ReceiveAllAlertsByDefault { get; set; }

        [HasManyToMany(typeof(AlertRecipient))]
        public virtual ICollection<Dmp> Dmps { get; set; }

        public MessageRecipient()
        {
            // Unlike InvalidMessage, this uses new Guid() and not Guid.NewGuid(), so a new
            // recipient does not get a distinct Id here.
            Id = new Guid();
            CommsType = CommsType.Unknown;            
            Name = "";
            Address = "";
            // A HashSet keeps one entry per Dmp, going by Dmp's own equality.
            Dmps = new HashSet<Dmp>();
            ReceiveAllAlertsByDefault = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageRecipient(CommsType commsType, string name, string address, bool receiveAllAlerts)
            : this()
        {
            CommsType = commsType;
            // A null or empty name or address stores null and reads back as "".
            Name = name;
            Address = address;
            ReceiveAllAlertsByDefault = receiveAllAlerts;
        }

        protected override void Validate()
        {

        }
    }
}
