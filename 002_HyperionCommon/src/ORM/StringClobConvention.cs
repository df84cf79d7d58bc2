using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace Hyperion.Common.ORM
{
    // special convention to store StringClob fields as type VARCHAR(MAX)
    public class StringClobConvention : IPropertyConvention
    {
        /// <summary>
        /// The type a map gives a string property with no length limit.
        /// </summary>
        public const string STRING_CLOB_TYPE = "StringClob";

        public void Apply(IPropertyInstance instance)
        {
            // Matches on the type name only, so any property whose type is named StringClob gets
            // VARCHAR(MAX).
            if (instance.Type.Name == STRING_CLOB_TYPE)
                instance.CustomSqlType("VARCHAR(MAX)");
        }
    }
}
