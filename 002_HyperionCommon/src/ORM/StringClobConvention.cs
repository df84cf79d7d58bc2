using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace Hyperion.Common.ORM
{
    // special convention to store StringClob fields as type VARCHAR(MAX)
    public class StringClobConvention : IPropertyConvention
    {
        public void Apply(IPropertyInstance instance)
        {
            // Matches on the type name only, so any property whose type is named StringClob gets
            // VARCHAR(MAX).
            if (instance.Type.Name == "StringClob")
                instance.CustomSqlType("VARCHAR(MAX)");
        }
    }
}
