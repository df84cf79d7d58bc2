using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using PCAT.Device;
using PCAT.Settings;
using PCAT.UI;

namespace PCAT
{
    /// <summary>
    /// The program's start, and the sensor schema table that the tests and calibrations read.
    /// </summary>
    public static class Program
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The application log's file name, in the settings' log folder.
        /// </summary>
        private const string LOG_FILENAME = "PCAT.log";

        /// <summary>
        /// Gets the sensor schema table, loaded at start-up.
        /// </summary>
        public static SensorSchemaCollection SensorSchemas { get; private set; }

        [STAThread]
        public static void Main()
        {
            ConfigureLogging();

            try
            {
                SensorSchemas = SensorSchemaCollection.Load();
                _logger.InfoFormat("Sensor schemas loaded; version {0}, {1} sensors", SensorSchemas.Version, SensorSchemas.Sensors.Count);
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to load the sensor schema file", ex);
                MessageBoxes.ErrorBox("Failed to load the sensor schema file:{0}{0}{1}", Environment.NewLine, ex.Message);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Gives the program's version as major and two-digit minor number, e.g. "1.05".
        /// </summary>
        public static string GetApplicationVersionString()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1:D2}", version.Major, version.Minor);
        }

        /// <summary>
        /// Sends log4net's output to a rolling file in the settings' log folder.
        /// </summary>
        private static void ConfigureLogging()
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
            layout.ActivateOptions();

            var appender = new RollingFileAppender
            {
                File = Path.Combine(ApplicationSettingsManager.Instance.LogFilePath, LOG_FILENAME),
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaximumFileSize = "5MB",
                MaxSizeRollBackups = 5,
                Layout = layout
            };
            appender.ActivateOptions();

            BasicConfigurator.Configure(appender);
        }
    }
}
