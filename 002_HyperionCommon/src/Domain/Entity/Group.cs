using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Provides a mechanism for grouping Devices and Device Measurement Points.
    /// Groups can be nominated for inclusion in the Dashboard.
    /// </summary>
    public class Group : EntityBase<int>
    {
        /// <summary>
        /// Invalid Id, to be used upon initialisation.
        /// </summary>
        public const int INVALID_ID = 0;

        /// <summary>
        /// Maximum length for the Name property.
        /// </summary>
        public const int NAME_MAX_LENGTH = 256;

        /// <summary>
        /// Maximum length for the Description property.
        /// </summary>
        public const int DESCRIPTION_MAX_LENGTH = 1024;

        private string _name;

        private string _description;
        
        /// <summary>
        /// Empty is stored as null and read back as "", so the Length checks in Validate never meet
        /// null.
        /// </summary>
        public virtual string Name { get { return (_name != null) ? _name : ""; } set { _name = (string.IsNullOrEmpty(value) ? (null) : (value)); } }

        public virtual string Description { get { return (_description != null) ? _description : ""; } set { _description = (string.IsNullOrEmpty(value) ? (null) : (value)); } }

        public virtual ICollection<Dmp> DeviceMeasurementPoints { get; set; }

        /// <summary>
        /// Initialises an instance of the Group class.
        /// </summary>
        public Group()
        {
            Id = INVALID_ID;
            Name = "";
            Description = "";
            // A HashSet holds each Dmp at most once.
            DeviceMeasurementPoints = new HashSet<Dmp>();
        }

        protected override void Validate()
        {
            // Rules from an earlier call are cleared first so they do not build up.
            ClearBrokenRules();

            // An unsaved group still at INVALID_ID (0) fails this rule.
            if (Id <= 0)
            {
                AddBrokenRule("ID", string.Format("Invalid Id <= {0}", INVALID_ID));
            }

            if (Name.Length > NAME_MAX_LENGTH)
            {
                AddBrokenRule("Name", string.Format("Name is too long (max. {0})", NAME_MAX_LENGTH));
            }

            if (Description.Length > DESCRIPTION_MAX_LENGTH)
            {
                AddBrokenRule("Description", string.Format("Description is too long (max. {0})", DESCRIPTION_MAX_LENGTH));
            }
        }
    }
}
