/*
 * Entity that describes a named data type with a base type, a default value, rules text, an owning
 * schema, parameters and format specifications per language. Its string properties keep empty
 * values as null in the backing fields and read null back as "", so callers always get a non-null
 * string. The constructor sets Default to "UNKNOWN" and creates empty Parameters and Formats
 * lists, so AddFormat works on a new instance.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
    public class DataType : EntityBase<int>
    {
        public const int INVALID_ID = 0;

        /// <summary>
        /// These length limits are not checked by the setters here.
        /// </summary>
        public const int NAME_MAX_LENGTH = 256;
        public const int BASE_TYPE_MAX_LENGTH = 256;
        public const int RULES_MAX_LENGTH = 4096;
        public const int DEFAULT_MAX_LENGTH = 256;

        private string _name;
        private string _baseType;
        private string _default;
        private string _rules;

        public virtual string Name
        {
            get { return _name ?? ""; }
            // Both null and "" are stored as null, and the getter turns null back into "".
            set { _name = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string BaseType
        {
            get { return _baseType ?? ""; }
            set { _baseType = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Default
        {
            get { return _default ?? ""; }
            set { _default = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual string Rules
        {
            get { return _rules ?? ""; }
            set { _rules = string.IsNullOrEmpty(value) ? null : value; }
        }

        public virtual SchemaHistory Schema { get; set; }
        public virtual IList<Parameter> Parameters { get; set; }
        public virtual IList<DataTypeFormat> Formats { get; set; }

        public virtual void AddFormat(string language, string specification)
        {
            // The composite id pairs the language with this DataType, so the new format points
            // back to its owner. Formats must not be null; the constructor ensures this unless the
            // list is later replaced with null.
            Formats.Add(new DataTypeFormat
            {
                Id = new DataTypeFormatId(language, this),
                Specification = specification
            });
        }

        public DataType()
        {
            Id = INVALID_ID;
            Name = "";
            BaseType = "";
            Default = "UNKNOWN";
            Rules = "";
            Schema = null;
            Parameters = new List<Parameter>();
            Formats = new List<DataTypeFormat>();
        }

        protected override void Validate()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            // Returns "" when no name has been set, because of the Name getter.
            return Name;
        }
    }
}
