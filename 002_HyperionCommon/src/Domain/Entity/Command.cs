using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// A device command from the system schema. The id is the command number the schema assigns
    /// (for example 0x400 for the daily report), not one the database generates.
    /// </summary>
    public class Command : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        private string _name;
        private string _text;
        private string _description;

        /// <summary>
        /// Empty is stored as null and read back as "". Text and Description behave the same way.
        /// </summary>
        public virtual string Name
        {
            get { return _name ?? ""; }
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Text
        {
            get { return _text ?? ""; }
            set { _text = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Description
        {
            get { return _description ?? ""; }
            set { _description = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual int AccessLevel { get; set; }

        /// <summary>
        /// True for a command that only asks the device for its settings.
        /// </summary>
        public virtual bool IsRequest { get; set; }

        public virtual bool IncomingOnly { get; set; }

        public virtual bool Custom { get; set; }

        /// <summary>
        /// The schema this command was imported with.
        /// </summary>
        public virtual SchemaHistory Schema { get; set; }

        public virtual IList<CommandAccessMethod> AccessMethods { get; set; }

        public virtual IList<CommandParameter> Parameters { get; set; }

        public Command()
        {
            Id = INVALID_ID;
            Name = "";
            Text = "";
            Description = "";
            AccessLevel = 0;
            IsRequest = false;
            IncomingOnly = false;
            Custom = false;
            Schema = null;
            AccessMethods = new List<CommandAccessMethod>();
            Parameters = new List<CommandParameter>();
        }

        protected override void Validate()
        {
        }
    }
}
