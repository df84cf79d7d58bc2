/*
 * Windsor facility for hosts outside a web application. On Init it builds the NHibernate
 * configuration, then registers a singleton session factory and a transient ISession that opens a
 * new session from that factory on each resolve.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Hyperion.Common.Core;
using NHibernate;
using NHibernate.Context;

namespace Hyperion.Common.IoC.Castle.Facility
{
    public class NHibernateNonWebFacility : NHibernateFacilityBase
    {
        public NHibernateNonWebFacility(DatabaseType databaseType, string connectionString, bool export, bool script, bool showSql)
            : base(databaseType, connectionString, export, script, showSql)
        {
        }

        protected override void Init()
        {
            // This must come first so _configuration is set by the time the factory lambda runs.
            BuildDatabaseConfiguration();

            // The session factory is built lazily on the first resolve and then reused. Each
            // ISession resolve opens a fresh session from it.
            Kernel.Register(
                Component.For<ISessionFactory>()
                    .UsingFactoryMethod<ISessionFactory>(_ => _configuration.BuildSessionFactory())
                    .LifestyleSingleton(),
                Component.For<ISession>()
                    .UsingFactoryMethod<ISession>(k => k.Resolve<ISessionFactory>().OpenSession())
                    .LifeStyle.Transient
            );
        }
    }
}
