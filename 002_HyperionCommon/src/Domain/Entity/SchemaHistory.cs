using System;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One imported system schema. Data types, parameters and formats refer to the schema they
    /// came with.
    /// </summary>
    public class SchemaHistory : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        private string _version;
        private string _username;

        /// <summary>
        /// The schema's version attribute. Empty is stored as null and read back as "", as is
        /// Username.
        /// </summary>
        public virtual string Version
        {
            get { return _version ?? ""; }
            set { _version = string.IsNullOrEmpty(value) ? null : value; }
        }

        /// <summary>
        /// The user who imported the schema.
        /// </summary>
        public virtual string Username
        {
            get { return _username ?? ""; }
            set { _username = string.IsNullOrEmpty(value) ? null : value; }
        }

        /// <summary>
        /// Date and time (UTC) of the import.
        /// </summary>
        public virtual DateTime Imported { get; set; }

        /// <summary>
        /// True for an extended schema (type="EXTENDED").
        /// </summary>
        public virtual bool Extended { get; set; }

        public SchemaHistory()
        {
            Id = INVALID_ID;
            Version = "";
            Username = "";
            Imported = Constants.SENTINAL_TIMESTAMP;
            Extended = false;
        }

        protected override void Validate()
        {
        }
    }
}
