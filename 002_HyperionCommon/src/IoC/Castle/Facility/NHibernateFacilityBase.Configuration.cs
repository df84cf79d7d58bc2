using FluentNHibernate.Cfg;

namespace Hyperion.Common.IoC.Castle.Facility
{
    public abstract partial class NHibernateFacilityBase
    {
        /// <summary>
        /// Builds the NHibernate configuration into _configuration from the database settings, the
        /// Hyperion mappings and conventions, and the persistence steps (quoting, SQL display,
        /// schema export). Facilities call it in Init before registering the session factory.
        /// </summary>
        protected void BuildDatabaseConfiguration()
        {
            _configuration = Fluently.Configure()
                                     .Database(SetupDatabase())
                                     .Mappings(ConfigureMappings)
                                     .ExposeConfiguration(ConfigurePersistence)
                                     .BuildConfiguration();
        }
    }
}
