/*
 * Windsor installer that chooses the web or non-web NHibernate facility from a flag, adds it to
 * the container with the stored database settings, and then exposes the NHibernate Configuration
 * the facility built. Configuration is null until Install has run.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Hyperion.Common.Core;
using Hyperion.Common.IoC.Castle.Facility;
using NHibernate.Cfg;

namespace Hyperion.Common.IoC.Castle.Installer
{
    /// <summary>
    /// WindsorContainer Installer class for NHibernate
    /// </summary>
    public class NHibernateFacilityInstaller : IWindsorInstaller
    {
        private DatabaseType _databaseType;

        private bool _export;

        private bool _script;

        private bool _showSql;

        private bool _isWebApplication;

        /// <summary>
        /// NHibernate Configuration
        /// </summary>
        public Configuration Configuration { get; protected set; }

        private string _connectionString = "";

        public NHibernateFacilityInstaller(DatabaseType databaseType, string connectionString, bool export, bool script, bool showSql, bool isWebApplication)
        {
            _databaseType = databaseType;
            _connectionString = connectionString;
            _export = export;
            _script = script;
            _showSql = showSql;
            _isWebApplication = isWebApplication;
            // Set only by Install, after the facility has initialised.
            Configuration = null;
        }

        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            NHibernateFacilityBase facility = null;

            if (_isWebApplication)
                facility = new NHibernateWebFacility(_databaseType, _connectionString, _export, _script, _showSql);
            else
                facility = new NHibernateNonWebFacility(_databaseType, _connectionString, _export, _script, _showSql);

            // AddFacility initialises the facility, and that step builds the configuration, so the
            // facility's Configuration can only be read after this call.
            container.AddFacility(facility);

            // If Install is called again, this is replaced by the configuration of the newly added
            // facility.
            Configuration = facility.Configuration;
        }
    }
}
