using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace Hyperion.Common.ORM
{
  /// <summary>
  /// Gives every double property the "double" custom type (double precision).
  /// </summary>
  public class DoublePropertyTypeConvention : IPropertyConvention
  {
    public void Apply(IPropertyInstance instance)
    {
      // Only properties typed exactly double match. A nullable double is a different type and
      // keeps its default mapping.
      if (instance.Property.PropertyType == typeof(double))
      {
        instance.CustomType("double");
      }
    }
  }
}
