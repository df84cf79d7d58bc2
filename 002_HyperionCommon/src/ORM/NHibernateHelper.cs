/*
 * Builds NHibernate configurations through Fluent NHibernate for a chosen database type and the
 * helper's connection string, optionally applying a caller-supplied mapping function. The result
 * is used to validate, create or drop the schema, or to open sessions. The session factory is
 * static and so shared by every helper instance: the first OpenSession builds it from the
 * Configuration it receives, and later calls reuse it. Dispose on any instance closes that factory
 * for all. GetHyperionConventions returns the set of Hyperion conventions.
 */
using System;
using System.Collections.Generic;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;
using Hyperion.Common.Core;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

namespace Hyperion.Common.ORM
{
    public class NHibernateHelper : IDisposable
    {
        private static ISessionFactory _sessionFactory = null;
        /// <summary>
        /// Set this before GetConfiguration; while it is null, no mappings are added.
        /// </summary>
        public Action<MappingConfiguration> MappingFunction { protected get; set; }

        private String _connectionString = "";

        public NHibernateHelper(String connectionString)
        {
            this._connectionString = connectionString;
            this.MappingFunction = null;
        }

        /// <summary>
        /// Table and column quoting is applied through ExposeConfiguration; mappings are attached
        /// only if MappingFunction is set.
        /// </summary>
        public Configuration GetConfiguration(DatabaseType dbType, bool showSql)
        {
            FluentConfiguration configuration = Fluently.Configure()
                .Database(ConfigureDatabase(dbType, showSql))
                .ExposeConfiguration(AdditionalConfiguration);

            if (this.MappingFunction != null)
                configuration.Mappings(this.MappingFunction);

            return configuration.BuildConfiguration();
        }

        public void ValidateSchema(Configuration config)
        {
            SchemaValidator validator = new SchemaValidator(config);
            validator.Validate();
        }

        /// <summary>
        /// Passes straight to SchemaExport.Execute(script, export, justDrop); an empty
        /// exportFilename skips SetOutputFile.
        /// </summary>
        public void CreateSchema(Configuration config, bool script, bool export, bool justDrop, String exportFilename = "")
        {
            SchemaExport exporter = new SchemaExport(config);
            if (String.IsNullOrEmpty(exportFilename) == false)
                exporter.SetOutputFile(exportFilename);
            exporter.Execute(script, export, justDrop);
        }

        public void DropSchema(Configuration config, bool script = false, String exportFilename = "")
        {
            // Runs against the database with justDrop set, so only the drop statements are
            // executed.
            this.CreateSchema(config, script, true, true, exportFilename);
        }

        public ISession OpenSession(Configuration config)
        {
            // Only the first call's config is used. A different Configuration passed later still
            // gets sessions from the factory built earlier, until Dispose clears it.
            if (_sessionFactory == null)
            {
                _sessionFactory = config.BuildSessionFactory();
            }

            return _sessionFactory.OpenSession();
        }

        private void AdditionalConfiguration(Configuration config)
        {
            // To ensure table and column names match the mapping case.
            NHibernate.Tool.hbm2ddl.SchemaMetadataUpdater.QuoteTableAndColumns(config);
        }

        /// <summary>
        /// Create the NHibernate database configuration providing the database type
        /// and the connection string
        /// </summary>
        private IPersistenceConfigurer ConfigureDatabase(DatabaseType databaseType, bool showSql)
        {
            // dynamic lets the Oracle, SQL Server and SQL Server CE configuration objects, which
            // have different static types, share the calls below.
            dynamic dbConfig;

            switch (databaseType)
            {
                case DatabaseType.Oracle10:
                    dbConfig = OracleDataClientConfiguration.Oracle10;
                    break;
                case DatabaseType.Oracle9:
                    dbConfig = OracleDataClientConfiguration.Oracle9;
                    break;
                case DatabaseType.SqlServer2005:
                    dbConfig = MsSqlConfiguration.MsSql2005;
                    break;
                case DatabaseType.SqlServer2008:
                    dbConfig = MsSqlConfiguration.MsSql2008;
                    break;
                // Both SQL Server CE versions use the same standard configuration.
                case DatabaseType.SqlServerCe35:
                case DatabaseType.SqlServerCe40:
                    dbConfig = MsSqlCeConfiguration.Standard;
                    break;
                default:
                    // Any other DatabaseType, including an undefined enum value, fails here before
                    // any connection settings are applied.
                    throw new Exception(String.Format("Unsupported database type: {0}", databaseType));
            }
            
            

            // Common Initialisation
            dbConfig.ConnectionString(_connectionString).UseOuterJoin();
            // Outputs and formats the generated SQL only when showSql is true.
            if (showSql == true)
            {
                dbConfig.ShowSql().FormatSql();
            }

            return (IPersistenceConfigurer)dbConfig;
        }

        /// <summary>
        /// Returns a new list on each call, with seven common conventions plus an eighth for SQL
        /// Server 2005 or 2008.
        /// </summary>
        public static IList<IConvention> GetHyperionConventions(DatabaseType dbType)
        {
            List<IConvention> conventions = new List<IConvention>();
            conventions.Add(new HyperionHasManyConvention());
            conventions.Add(new HyperionHasManyToManyConvention());
            conventions.Add(new HyperionReferenceConvention());
            // Foreign key columns are named after what they point at: DeviceId, DmpId ...
            conventions.Add(ForeignKey.EndsWith("Id"));
            conventions.Add(new StringPropertyTypeConvention());
            conventions.Add(new StringBackingFieldConvention());
            conventions.Add(new DoublePropertyTypeConvention());

            // SQL Server supports a special string type to allow small strings to be
            // compared.  Use this for strings less than 4000 characters and use the
            // normal TEXT wording for strings greater than this.
            if (dbType == DatabaseType.SqlServer2005 || dbType == DatabaseType.SqlServer2008)
            {
                conventions.Add(new StringClobConvention());
            }

            return conventions;
        }

        #region IDisposable

        public void Dispose()
        {
            // Because the factory is static, disposing any helper closes the factory used by all
            // helpers; the next OpenSession builds a new one.
            if (_sessionFactory != null)
            {
                _sessionFactory.Close();
                _sessionFactory.Dispose();
                _sessionFactory = null;
            }
        }

        #endregion
        
    }
}
