/*
 * Holds the user-adjustable application settings and moves them to and from a JSON file with
 * Json.NET. Validate makes sure the folder and file exist, writing the DEFAULT instance only when
 * the file is absent. Load throws on a missing file, so Validate runs first wherever the file may
 * not exist yet. Load keeps constructor values for keys the file lacks, then fills empty lists and
 * blank firmware entries, while Save fills empty lists and rewrites the whole file. The
 * constructor and DEFAULT differ in several fields, so a value depends on whether it came from a
 * fresh file or was absent from an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using PCAT.Core;
using PCAT.Core.Exceptions;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using System.Windows.Forms;
using PCAT.Core.Extensions;

namespace PCAT.Settings
{
    public class ApplicationSettings
    {
        #region Constants
        /// <summary>
        /// The constructor and DEFAULT share these constants, so changing one here changes both.
        /// </summary>
        const int DEFAULT_CATALOG_TIMEOUT = 500;
        const double DEFAULT_TARGET_PRESSURE_THRESHOLD = 1.0;
        /// <summary>
        /// Public, unlike the others, so code outside this class can use the same default.
        /// </summary>
        public const int DEFAULT_PRESSURE_GAUGE_SET_PRESSURE_TIMEOUT = 20000;            // 20 seconds
        const int DEFAULT_PRESSURE_GAUGE_STABALISATION_READ_INTERVAL = 100;
        const int DEFAULT_PRESSURE_CONTROL_SETTLE_TIME = 500;
        const int DEFAULT_PRESSURE_GAUGE_STABALISATION_DURATION = 5000;
        const double DEFAULT_TEST_READ_PRESSURE_THRESHOLD = 10.0;
        const int DEFAULT_TARE_QUERY_TIMEOUT = 20000;           // 20 Seconds
        const int DEFAULT_DEVICE_BAUD_RATE = 38400;
        const int DEFAULT_PRESSURE_GAUGE_BAUD_RATE = 115200;
        /// <summary>
        /// Used only by DEFAULT. The constructor assigns Key separately.
        /// </summary>
        const string DEFAULT_KEY = "REPLACE_WITH_DEFAULT_KEY";
        #endregion

        #region Properties
        public String FingerPrint { get; set; }

        public String Key { get; set; }

        public string DirectoryCustomerLookupUrl { get; set; }

        public string DirectoryDeviceRouteCodeLookupUrl { get; set; }

        public bool FirstUse { get; set; }

        public string LogFilePath { get; set; }

        public string DeviceLogFilePath { get; set; }

        public string DownloadFilePath { get; set; }

        public string UploadedFilePath { get; set; }

        /// <summary>
        /// Both baud rates are zero in the constructor, and only DEFAULT supplies 38400 and 115200.
        /// An existing file without these keys therefore loads with zero.
        /// </summary>
        public int PressureGaugeBaudRate { get; set; }

        public int OspreyBaudRate { get; set; }

        public List<string> ValidMcaSerialPrefixes { get; set; }

        public List<SupportedUnitOfMeasurement> SupportedUnitsOfMeasurement { get; set; }

        /// <summary>
        /// Written as the enum name, such as "Bar", rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UnitOfMeasurementId SelectedUnitOfMeasurement { get; set; }

        public int SerialDownloadReadTimeout { get; set; }

        /// <summary>
        /// Both dates start as today's UTC date at midnight, taken when the object is built.
        /// </summary>
        public DateTime LastSerialDownloadFrom { get; set; }

        public DateTime LastSerialDownloadTo { get; set; }

        public string PressureTracUploadUrl { get; set; }

        public string LatestFirmwareVersionTitania1 { get; set; }
        public string LatestFirmwareVersionTitania2 { get; set; }

        /// <summary>
        /// Both timeouts hold the same values in the constructor and in DEFAULT: 15000 and 200000.
        /// </summary>
        public int DeviceOrientationTestTimeout { get; set; }

        public int DeviceOrientationCalTestTimeout { get; set; }

        /// <summary>
        /// Empty from the constructor, and only DEFAULT fills in the five locale names. Load does
        /// not refill an empty list here, as it does for prefixes and units.
        /// </summary>
        public List<string> Locales { get; set; }

        /// <summary>
        /// Debug only settings hidden in the app
        /// </summary>
        public DebugSettings Debug { get; set; }

        /// <summary>
        /// Gets or sets gauge catalog timeout in ms
        /// </summary>
        public int PressureGaugeCatalogTimeout { get; set; }

        /// <summary>
        /// Gets or sets control settle time in ms
        /// </summary>
        public int PressureGaugeOutputControlSettleTime { get; set; }

        /// <summary>
        /// Gets or sets target pressure threshold for considering a control's output
        /// to be at setpoint
        /// </summary>
        public double TargetPressureThreshold { get; set; }

        /// <summary>
        /// Gets or sets the time to wait for the pressure controller to reach a setpoint
        /// </summary>
        public int PressureGaugeSetPressureTimeout { get; set; }

        /// <summary>
        /// Gets or sets how often to take readings during pressure control stabalisation
        /// </summary>
        public int PressureGaugeStabalisationReadInterval { get; set; }

        /// <summary>
        /// Gets or sets how long to wait for calibration control stabalisation
        /// </summary>
        public int PressureGaugeStabalisationDuration { get; set; }

        public double TestReadPressureThreshold { get; set; }

        /// <summary>
        /// Declared long, while its default is an int constant that is widened on assignment.
        /// </summary>
        public long TareQueryTimeout { get; set; }

        /// <summary>
        /// The constructor leaves both URLs empty. Load fills them from Strings when they are
        /// blank.
        /// </summary>
        public string Titania1FirmwareUpdateUrl { get; set; }
        public string Titania2FirmwareUpdateUrl { get; set; }

        #endregion Properties

        /// <summary>
        /// Json.NET calls this constructor before reading the file, so any property absent from the
        /// JSON keeps the value set here, not the DEFAULT value.
        /// </summary>
        public ApplicationSettings()
        {
            FingerPrint = String.Empty;
            Key = String.Empty;
            DirectoryCustomerLookupUrl = string.Empty;
            DirectoryDeviceRouteCodeLookupUrl = string.Empty;
            FirstUse = true;
            LogFilePath = String.Empty;
            OspreyBaudRate = 0;
            PressureGaugeBaudRate = 0;
            DeviceLogFilePath = String.Empty;
            this.ValidMcaSerialPrefixes = new List<string>();
            this.SupportedUnitsOfMeasurement = new List<SupportedUnitOfMeasurement>();
            this.SelectedUnitOfMeasurement = UnitOfMeasurementId.Unknown;
            this.DownloadFilePath = string.Empty;
            this.UploadedFilePath = string.Empty;
            this.SerialDownloadReadTimeout = 30000;                     // 30s
            this.LastSerialDownloadFrom = this.LastSerialDownloadTo = DateTime.UtcNow.Date;
            this.PressureTracUploadUrl = string.Empty;
            this.DeviceOrientationTestTimeout = 15000;                  // 15s timeout during Zero Flow Test
            this.DeviceOrientationCalTestTimeout = 200000;              // 200s wait during Cal Offset Check 
            this.Locales = new List<string>();
            this.Debug = new DebugSettings();
            this.PressureGaugeCatalogTimeout = DEFAULT_CATALOG_TIMEOUT;
            this.PressureGaugeOutputControlSettleTime = DEFAULT_PRESSURE_CONTROL_SETTLE_TIME;
            this.TargetPressureThreshold = DEFAULT_TARGET_PRESSURE_THRESHOLD;
            this.PressureGaugeSetPressureTimeout = DEFAULT_PRESSURE_GAUGE_SET_PRESSURE_TIMEOUT;
            this.PressureGaugeStabalisationReadInterval = DEFAULT_PRESSURE_GAUGE_STABALISATION_READ_INTERVAL;
            this.PressureGaugeStabalisationDuration = DEFAULT_PRESSURE_GAUGE_STABALISATION_DURATION;
            this.TestReadPressureThreshold = DEFAULT_TEST_READ_PRESSURE_THRESHOLD;
            this.TareQueryTimeout = DEFAULT_TARE_QUERY_TIMEOUT;
            this.LatestFirmwareVersionTitania1 = Strings.Titania1LatestFirmwareVersion;
            // DEFAULT gets its Titania2 version only from here. Its initializer omits that
            // property and runs after this constructor.
            this.LatestFirmwareVersionTitania2 = Strings.Titania2LatestFirmwareVersion;
            this.Titania1FirmwareUpdateUrl = string.Empty;
            this.Titania2FirmwareUpdateUrl = string.Empty;
        }

        /// <summary>
        /// Loads the application settings from the default location
        /// </summary>
        public static ApplicationSettings Load(String path = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                // A null or empty path means the standard settings file.
                path = PCATApplication.SETTINGS_FILENAME;
            }

            try
            {
                // Json.NET matches property names regardless of case, so the camelCase names
                // written by Validate and Save load into these PascalCase properties.
                var settings = File.ReadAllText(path);
                var ret = JsonConvert.DeserializeObject<ApplicationSettings>(settings);

                // An empty list, whether saved empty or missing from the file, is replaced by the
                // built-in defaults.
                if (!ret.SupportedUnitsOfMeasurement.Any())
                {
                    ret.SetDefaultSupportedUnitsOfMeasurement();
                }

                if (!ret.ValidMcaSerialPrefixes.Any())
                {
                    ret.SetDefaultValidMcaSerialPrefixes();
                }

                // Update the settings if it has no entries for the firmware update values
                if (string.IsNullOrEmpty(ret.Titania1FirmwareUpdateUrl))
                {
                    ret.Titania1FirmwareUpdateUrl = Strings.Titania1FirmwareUpdateUrl;
                }

                // Blank version strings also fall back to the built-in values. A non-blank stored
                // value is kept even when Strings holds a different one.
                if (string.IsNullOrEmpty(ret.LatestFirmwareVersionTitania1))
                {
                    ret.LatestFirmwareVersionTitania1 = Strings.Titania1LatestFirmwareVersion;
                }

                if (string.IsNullOrEmpty(ret.Titania2FirmwareUpdateUrl))
                {
                    ret.Titania2FirmwareUpdateUrl = Strings.Titania2FirmwareUpdateUrl;
                }

                if (string.IsNullOrEmpty(ret.LatestFirmwareVersionTitania2))
                {
                    ret.LatestFirmwareVersionTitania2 = Strings.Titania2LatestFirmwareVersion;
                }

                return ret;
            }
            catch(Exception ex)
            {
                // Any failure, including a missing file or malformed JSON, is thrown again as
                // ApplicationSettingsException. Only the cause's message is passed along, not the
                // exception object.
                throw new ApplicationSettingsException(
                    "Failed to load application settings:{0}{0}{1}",
                    Environment.NewLine,
                    ex.Message);
            }
        }

        /// <summary>
        /// Ensures the settings file is present; creates a default one if required
        /// </summary>
        public static void Validate()
        {
            // Takes the folder part of the settings file path. Validate never overwrites an
            // existing file; it only creates one that is absent.
            var path = Path.GetDirectoryName(PCATApplication.SETTINGS_FILENAME);

            // Ensure the directory exists
            if (!Directory.Exists(path))
            {
                try
                {
                    // Also creates any missing parent folders.
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    throw new ApplicationSettingsException(
                    "The application's data folder does not exist and could not be created:{0}{0}{1}",
                    Environment.NewLine,
                    ex.Message);
                }
            }

            if (!File.Exists(PCATApplication.SETTINGS_FILENAME))
            {
                try
                {
                    // Serialises DEFAULT with camelCase names and indentation, the same form Save
                    // writes.
                    var newSettings = JsonConvert.SerializeObject(DEFAULT, Formatting.Indented, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });

                    // Open the file for writing
                    using (StreamWriter file = System.IO.File.CreateText(PCATApplication.SETTINGS_FILENAME))
                    {
                        file.Write(newSettings);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationSettingsException(
                    "The application's settings file does not exist and a default could not be created:{0}{0}{1}",
                    Environment.NewLine,
                    ex.Message);
                }
            }
        }

        /// <summary>
        /// Replaces the whole file with the current values. Errors are shown to the user in a
        /// message box and not thrown again, so the method returns normally either way.
        /// </summary>
        public void Save()
        {
            try
            {
                // Ensure we always have entries
                if (!this.ValidMcaSerialPrefixes.Any())
                {
                    // Performs the same fill-in as Load, so a saved file never holds empty prefix
                    // or unit lists.
                    this.SetDefaultValidMcaSerialPrefixes();
                }

                if (!this.SupportedUnitsOfMeasurement.Any())
                {
                    this.SetDefaultSupportedUnitsOfMeasurement();
                }

                // Always overwrite
                File.WriteAllText(
                    PCATApplication.SETTINGS_FILENAME,
                    JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"There was an error encountered while saving PCAT's configuration file. Please try again.{Environment.NewLine}{Environment.NewLine}Error:{Environment.NewLine}{ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #region Default Settings

        /// <summary>
        /// Initialiases the default settings for a new PCAT install
        /// </summary>
        static readonly ApplicationSettings DEFAULT = new ApplicationSettings()
        {
            FingerPrint = String.Empty,
            Key = DEFAULT_KEY,
            DirectoryCustomerLookupUrl = "http://services.directory.example/DirectoryServices/PortiaCustomerInformationLookup.asmx",
            DirectoryDeviceRouteCodeLookupUrl = "http://services.directory.example/DirectoryServices/PortiaMessageRoutes.asmx",
            FirstUse = true,
            LogFilePath = PCATApplication.DEFAULT_APPLICATION_FILE_PATH,
            OspreyBaudRate = DEFAULT_DEVICE_BAUD_RATE,
            PressureGaugeBaudRate = DEFAULT_PRESSURE_GAUGE_BAUD_RATE,
            DeviceLogFilePath = PCATApplication.DEFAULT_DEVICE_LOG_FILE_PATH,
            ValidMcaSerialPrefixes = new List<string>(new string[] { "023", "024", "025" }),
            SupportedUnitsOfMeasurement = new List<SupportedUnitOfMeasurement>()
            {
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Millibar, Abbreviation = "mbar" },
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Bar, Abbreviation = "bar"},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Psi, Abbreviation= "psi" },
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Kilopascal, Abbreviation = "kPa"},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Megapascal, Abbreviation = "MPa"},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Pascal, Abbreviation = "Pa"},
            },
            SelectedUnitOfMeasurement = UnitOfMeasurementId.Bar,
            DownloadFilePath = PCATApplication.DEFAULT_DOWNLOAD_FILE_PATH,
            UploadedFilePath = PCATApplication.DEFAULT_UPLOADED_FILE_PATH,
            SerialDownloadReadTimeout = 30000,
            LastSerialDownloadFrom = DateTime.UtcNow.Date,
            LastSerialDownloadTo = DateTime.UtcNow.Date,
            PressureTracUploadUrl = string.Empty,
            // 15s timeout during Zero Flow Test
            DeviceOrientationTestTimeout = 15000,
            // 200 seconds for Cal Offset check
            DeviceOrientationCalTestTimeout = 200000,
            Locales = new List<string>()
            {
                "USA","UK","CANADA","AUSTRALIA","EU"
            },

            Debug = new DebugSettings()
            {
                CheckSensorThresholds = true
            },

            PressureGaugeCatalogTimeout = DEFAULT_CATALOG_TIMEOUT,
            PressureGaugeOutputControlSettleTime = DEFAULT_PRESSURE_CONTROL_SETTLE_TIME,
            TargetPressureThreshold = DEFAULT_TARGET_PRESSURE_THRESHOLD,
            PressureGaugeSetPressureTimeout = DEFAULT_PRESSURE_GAUGE_SET_PRESSURE_TIMEOUT,
            PressureGaugeStabalisationReadInterval = DEFAULT_PRESSURE_GAUGE_STABALISATION_READ_INTERVAL,
            PressureGaugeStabalisationDuration = DEFAULT_PRESSURE_GAUGE_STABALISATION_DURATION,
            TestReadPressureThreshold = DEFAULT_TEST_READ_PRESSURE_THRESHOLD,
            TareQueryTimeout = DEFAULT_TARE_QUERY_TIMEOUT,
            LatestFirmwareVersionTitania1 = Strings.Titania1LatestFirmwareVersion,
            Titania1FirmwareUpdateUrl = Strings.Titania1FirmwareUpdateUrl,
            Titania2FirmwareUpdateUrl = Strings.Titania2FirmwareUpdateUrl,
        };
        #endregion

        /// <summary>
        /// Takes each abbreviation from GetAbbreviation, whereas DEFAULT writes them as literals.
        /// Clearing first means the list always ends up holding exactly these six units in this
        /// order.
        /// </summary>
        private void SetDefaultSupportedUnitsOfMeasurement()
        {
            this.SupportedUnitsOfMeasurement.Clear();
            this.SupportedUnitsOfMeasurement.AddRange(new[]
            {
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Millibar, Abbreviation = UnitOfMeasurementId.Millibar.GetAbbreviation()},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Bar, Abbreviation = UnitOfMeasurementId.Bar.GetAbbreviation()},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Psi, Abbreviation= UnitOfMeasurementId.Psi.GetAbbreviation() },
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Kilopascal, Abbreviation = UnitOfMeasurementId.Kilopascal.GetAbbreviation()},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Megapascal, Abbreviation = UnitOfMeasurementId.Megapascal.GetAbbreviation()},
                new SupportedUnitOfMeasurement{ Id = UnitOfMeasurementId.Pascal, Abbreviation = UnitOfMeasurementId.Pascal.GetAbbreviation()}
            });
        }

        /// <summary>
        /// The same three prefixes as DEFAULT, replacing whatever the list held.
        /// </summary>
        private void SetDefaultValidMcaSerialPrefixes()
        {
            this.ValidMcaSerialPrefixes.Clear();
            this.ValidMcaSerialPrefixes.AddRange(new[] { "023", "024", "025" });
        }

        /// <summary>
        /// True when fingerPrint equals the stored FingerPrint ignoring case; for example, "ab12"
        /// matches "AB12".
        /// </summary>
        public bool FactoryModeActive(String fingerPrint)
        {
            return string.Compare(fingerPrint, this.FingerPrint, true) == 0;
        }
    }
}
