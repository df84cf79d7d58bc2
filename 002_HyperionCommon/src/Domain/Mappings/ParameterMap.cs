using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ParameterMap : ClassMap<Parameter>
    {
        /// <summary>
        /// Referenced as a compile-time constant; changing it requires rebuilding dependent
        /// assemblies.
        /// </summary>
        public const string TABLE_NAME = "Parameter";
    }
}
