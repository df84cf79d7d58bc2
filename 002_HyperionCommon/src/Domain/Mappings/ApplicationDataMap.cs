using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ApplicationDataMap : ClassMap<ApplicationData>
    {
        /// <summary>
        /// Public const. Assemblies that reference it embed the value when they compile.
        /// </summary>
        public const string TABLE_NAME = "ApplicationData";
    }
}
