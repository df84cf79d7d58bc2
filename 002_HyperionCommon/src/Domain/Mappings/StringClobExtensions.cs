using FluentNHibernate.Mapping;

namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// Maps a string property that has no length limit.
    /// </summary>
    internal static class StringClobExtensions
    {
        /// <summary>
        /// Long enough for each database's long text type (MEDIUMTEXT on MySQL, CLOB on Oracle); on
        /// SQL Server StringClobConvention makes the column VARCHAR(MAX).
        /// </summary>
        public const int STRING_CLOB_LENGTH = 16777215;

        public static PropertyPart AsStringClob(this PropertyPart property)
        {
            return property.CustomType("StringClob").Length(STRING_CLOB_LENGTH);
        }
    }
}
