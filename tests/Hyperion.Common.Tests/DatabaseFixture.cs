using System;
using Hyperion.Common.Core;
using Hyperion.Common.IoC.Castle;
using Hyperion.Common.IoC.Castle.Installer;
using MySql.Data.MySqlClient;
using NHibernate.Cfg;
using Xunit;

namespace Hyperion.Common.Tests
{
    /// <summary>
    /// Makes the test database anew and bootstraps the container once for all tests of the
    /// "Database" collection: the foreign key names come from a static counter, so a second
    /// bootstrap in the same process would not match the first.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// The database and user that .ci/mariadb creates.
        /// </summary>
        public const string CONNECTION_STRING = "Server=127.0.0.1;Port=3306;Database=hyperion_test;Uid=hyperion;Pwd=hyperion;";

        public Configuration Configuration { get; }

        public DatabaseFixture()
        {
            using (var connection = new MySqlConnection(CONNECTION_STRING))
            {
                connection.Open();
                MySqlCommand command = connection.CreateCommand();
                command.CommandText = "DROP DATABASE hyperion_test; CREATE DATABASE hyperion_test";
                command.ExecuteNonQuery();
            }

            var installer = new NHibernateFacilityInstaller(DatabaseType.MySql, CONNECTION_STRING, true, false, false, false);
            CastleContainer.Bootstrap(new TypedFactoryFacilityInstaller(), installer, new UnitOfWorkInstaller(), new RepositoryInstaller());
            Configuration = installer.Configuration;
        }

        public void Dispose()
        {
            CastleContainer.Release();
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
