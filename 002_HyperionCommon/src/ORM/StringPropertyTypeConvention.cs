/*
 * Fluent NHibernate convention that gives every string property the AnsiString custom type, so
 * strings map to non-Unicode columns; properties of other types are left unchanged.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;
using FluentNHibernate.Conventions.Inspections;

namespace Hyperion.Common.ORM
{
    public class StringPropertyTypeConvention : IPropertyConvention
    {
        public const string STRING_CUSTOM_TYPE = "AnsiString";

        public void Apply(IPropertyInstance instance)
        {
            if (instance.Property.PropertyType == typeof(string))
            {
                instance.CustomType(STRING_CUSTOM_TYPE);
            }
        }
    }
}
