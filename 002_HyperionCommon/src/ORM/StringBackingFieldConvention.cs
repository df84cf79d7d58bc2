using System.Reflection;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;
using FluentNHibernate.Conventions.Inspections;

namespace Hyperion.Common.ORM
{
    /// <summary>
    /// Maps a string property through its _camelCase backing field where the entity has one. Those
    /// properties hold an empty string as null and read null back as "", so the column stores NULL
    /// for empty text and a NULL that is loaded does not make the entity look changed.
    /// </summary>
    public class StringBackingFieldConvention : IPropertyConvention
    {
        public void Apply(IPropertyInstance instance)
        {
            string name = instance.Property.Name;
            string fieldName = "_" + char.ToLowerInvariant(name[0]) + name.Substring(1);

            if (instance.Property.PropertyType == typeof(string)
                && instance.Property.DeclaringType.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic) != null)
            {
                instance.Access.CamelCaseField(CamelCasePrefix.Underscore);
            }
        }
    }
}
