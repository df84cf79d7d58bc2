/*
 * Tells FluentNHibernate how DataTypeFormat rows are stored: a composite key of language and data
 * type, a length-limited specification and a schema reference.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// DataTypeFormat class mapping
    /// </summary>
    public class DataTypeFormatMap : ClassMap<DataTypeFormat>
    {
        /// <summary>
        /// The DataTypeFormat table name
        /// </summary>
        public const string TABLE_NAME = "DataTypeFormat";

        public DataTypeFormatMap()
        {
            Table(TABLE_NAME);
            // Language plus the DataTypeId foreign key together identify a row, so one data type
            // holds at most one format per language.
            CompositeId(x => x.Id)
                .KeyProperty(k => k.Language, p => p.Length(DataTypeFormat.LANGUAGE_MAX_LENGTH))
                .KeyReference(k => k.DataType, p => p.ForeignKey("FK_DataTypeFormat_DataTypeId"), "DataTypeId");
            Map(x => x.Specification).Length(DataTypeFormat.SPECIFICATION_MAX_LENGTH);
            References(x => x.Schema).ForeignKey("FK_DataTypeFormats_SchemaId");
        }
    }
}
