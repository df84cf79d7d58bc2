/*
 * Stores a format specification for a data type in a given language, keyed by a composite
 * DataTypeFormatId made of the language string and the DataType reference, and linked to a
 * SchemaHistory. Specification is held as null when it is empty, but it always reads back as a
 * string.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Core;
using Hyperion.Common.ORM;
using Hyperion.Common.ORM.Attribute;

namespace Hyperion.Common.Domain.Entity
{
    public class DataTypeFormat : EntityBase<DataTypeFormatId>
    {
        public const int LANGUAGE_MAX_LENGTH = 255;
        
        public const int SPECIFICATION_MAX_LENGTH = 256;

        private string _specification = null;

        public virtual string Specification
        {
            // Null and empty input both store null, so the getter never returns null.
            get { return _specification == null ? "" : _specification; }
            set { _specification = string.IsNullOrEmpty(value) ? null : value; }
        }

        [Foreign("FK_DataTypeFormats_SchemaId")]
        public virtual SchemaHistory Schema { get; set; }

        public DataTypeFormat()
        {
            Id = new DataTypeFormatId();
            Specification = "";
            Schema = null;
        }

        protected override void Validate()
        {

        }

        public override string ToString()
        {
            return string.Format("Id={0},Specification={1}", Id, Specification);
        }
    }

    public class DataTypeFormatId
    {
        public string Language { get; set; }

        [Foreign("FK_DataTypeFormat_DataTypeId")]
        public DataType DataType { get; set; }

        public DataTypeFormatId()
        {
            Language = "";
            DataType = null;
        }

        public DataTypeFormatId(string language, DataType dataType)
            : this()
        {
            Language = language;
            DataType = dataType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is DataTypeFormatId))
                return false;

            DataTypeFormatId q = obj as DataTypeFormatId;

            if (q == null)
                return false;

            // Language is compared by string value, while DataType is compared with the ==
            // operator rather than by its Id.
            return (Language == q.Language && DataType == q.DataType);
        }

        public override int GetHashCode()
        {
            return Language.GetHashCode() ^ (DataType == null ? 0 : DataType.GetHashCode());
        }
    }
}
