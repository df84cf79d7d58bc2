/*
 * Base Castle Windsor facility that turns a database type, a connection string and three switches
 * into NHibernate setup steps for derived facilities. SetupDatabase picks a FluentNHibernate
 * persistence configurer for the dialect. ConfigureMappings loads the Fluent maps from the
 * assembly holding DeviceMap, along with the project conventions. ConfigurePersistence quotes
 * identifiers, can add a SQL-logging interceptor, and runs a schema export. The built
 * configuration lives in _configuration, which a derived facility fills by calling
 * BuildDatabaseConfiguration in Init before it registers session components.
 */
using Castle.Core;
using Castle.MicroKernel.Facilities;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using Hyperion.Common.Core;
using Hyperion.Common.ORM;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Linq;

namespace Hyperion.Common.IoC.Castle.Facility
{
    /// <summary>
    /// NHibernate facility base class
    /// </summary>
    public abstract partial class NHibernateFacilityBase : AbstractFacility
    {
        /// <summary>
        /// Defaults to Unknown, which SetupDatabase rejects.
        /// </summary>
        protected DatabaseType _databaseType = DatabaseType.Unknown;
        /// <summary>
        /// _script and _export are passed to SchemaExport.Create. _showSql turns on SQL output both
        /// in the configurer and through the interceptor.
        /// </summary>
        protected bool _export = false, _script = false, _showSql = false;
        /// <summary>
        /// Stays null until the configuration is built. Configuration returns the field as it is,
        /// so reading it before Init gives null.
        /// </summary>
        protected Configuration _configuration = null;

        /// <summary>
        /// NHibernate configuration object
        /// </summary>
        public Configuration Configuration
        {
            get { return _configuration; }
        }

        protected string _connectionString = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="databaseType">Database type</param>
        /// <param name="connectionString">Database connection string</param>
        public NHibernateFacilityBase(DatabaseType databaseType, string connectionString, bool export, bool script, bool showSql)
        {
            _databaseType = databaseType;
            _connectionString = connectionString;

            _export = export;
            _script = script;
            _showSql = showSql;
        }

        /// <summary>
        /// Setup database configuration
        /// </summary>
        protected IPersistenceConfigurer SetupDatabase()
        {
            IPersistenceConfigurer configurer = null;

            // Each case picks the dialect's configurer, turns on outer joins and sets the
            // connection string. When _showSql is set it also adds ShowSql and FormatSql. The cast
            // back to the concrete type is needed because the variable is typed as
            // IPersistenceConfigurer, which does not expose those fluent methods.
            switch (_databaseType)
            {
                case DatabaseType.SqlServer2005:
                    configurer = MsSqlConfiguration.MsSql2005.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as MsSqlConfiguration).ShowSql().FormatSql();
                    break;

                case DatabaseType.SqlServer2008:
                    configurer = MsSqlConfiguration.MsSql2008.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as MsSqlConfiguration).ShowSql().FormatSql();
                    break;

                case DatabaseType.Oracle9:
                    configurer = OracleClientConfiguration.Oracle9.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as OracleClientConfiguration).ShowSql().FormatSql();
                    break;

                case DatabaseType.Oracle10:
                    configurer = OracleClientConfiguration.Oracle10.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as OracleClientConfiguration).ShowSql().FormatSql();
                    break;

                case DatabaseType.MySql:
                    configurer = MySQLConfiguration.Standard.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as MySQLConfiguration).ShowSql().FormatSql();
                    break;

                case DatabaseType.SqlServerCe40:
                    configurer = MsSqlCeConfiguration.Standard.UseOuterJoin().ConnectionString(_connectionString);

                    if (_showSql)
                        configurer = (configurer as MsSqlCeConfiguration).ShowSql().FormatSql();
                    break;

                default:
                    // Any other value, including Unknown, throws, so the caller must pass a
                    // supported database type.
                    throw new NotImplementedException();
            }

            return configurer;
        }

        /// <summary>
        /// Perform NHibernate schema configuration functions
        /// </summary>
        /// <param name="config">NHibernate configuration</param>
        protected virtual void ConfigurePersistence(Configuration config)
        {
            // make sure all table and column names are "quoted"
            SchemaMetadataUpdater.QuoteTableAndColumns(config);

            // The interceptor is added only when SQL display is on.
            if (_showSql)
                config.SetInterceptor(new SqlStatementInterceptor(_showSql));

            // The first argument writes the DDL to standard output and the second runs it against
            // the database. With both false nothing is emitted. When it runs, Create drops the
            // existing schema objects before creating them again.
            new SchemaExport(config).Create(_script, _export);
        }

        /// <summary>
        /// Post Instantiation
        /// Configure NHibernate entity to table mappings based on contracts
        /// defined within the assembly containing the Device domain entity.
        /// </summary>
        /// <param name="m">Hyperion mappings</param>
        private void ConfigureMappings(MappingConfiguration m)
        {
            // Registers every Fluent map class in the assembly that contains DeviceMap, then
            // applies the convention set that NHibernateHelper returns for the current database
            // type.
            m.FluentMappings
                .AddFromAssemblyOf<Domain.Mappings.DeviceMap>()
                .Conventions.Add(NHibernateHelper.GetHyperionConventions(_databaseType).ToArray());
        }
    }
}
