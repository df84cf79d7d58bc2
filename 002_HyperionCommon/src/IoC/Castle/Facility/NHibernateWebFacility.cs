using Castle.MicroKernel.Registration;
using Hyperion.Common.Core;
using NHibernate;

namespace Hyperion.Common.IoC.Castle.Facility
{
    /// <summary>
    /// NHibernate facility for ASP.NET applications: one session per web request. The application
    /// registers Castle's PerWebRequestLifestyleModule in web.config.
    /// </summary>
    public class NHibernateWebFacility : NHibernateFacilityBase
    {
        public NHibernateWebFacility(DatabaseType databaseType, string connectionString, bool export, bool script, bool showSql)
            : base(databaseType, connectionString, export, script, showSql)
        {
        }

        /// <summary>
        /// The database configuration must be built before registering, because the session factory
        /// lambda reads _configuration. Every ISession resolved while one request runs is the same
        /// session; PerWebRequestLifestyleModule disposes it when the request ends.
        /// </summary>
        protected override void Init()
        {
            BuildDatabaseConfiguration();

            Kernel.Register(
                Component.For<ISessionFactory>()
                    .UsingFactoryMethod<ISessionFactory>(_ => _configuration.BuildSessionFactory())
                    .LifestyleSingleton(),
                Component.For<ISession>()
                    .UsingFactoryMethod<ISession>(k => k.Resolve<ISessionFactory>().OpenSession())
                    .LifestylePerWebRequest()
            );
        }
    }
}
