using System.IO;
using System.Linq;
using PCAT.Core;
using PCAT.Core.Exceptions;
using PCAT.Security;
using PCAT.Settings;
using Xunit;

namespace PCAT.Tests
{
    [Collection("settings file")]
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreCreatedLoadedAndSavedWithTheDefaultsRefilled()
        {
            // The test environment gives PCAT a fresh data folder, so Validate creates the file.
            Assert.False(File.Exists(PCATApplication.SETTINGS_FILENAME));
            ApplicationSettings.Validate();
            Assert.True(File.Exists(PCATApplication.SETTINGS_FILENAME));

            var created = ApplicationSettings.Load();
            Assert.True(created.FirstUse);
            Assert.Equal(UnitOfMeasurementId.Bar, created.SelectedUnitOfMeasurement);
            Assert.Equal(PCATApplication.DEFAULT_DEVICE_LOG_FILE_PATH, created.DeviceLogFilePath);
            Assert.Equal(Strings.Titania1FirmwareUpdateUrl, created.Titania1FirmwareUpdateUrl);

            // A file with emptied lists and no firmware URLs is refilled in memory on load ...
            File.WriteAllText(PCATApplication.SETTINGS_FILENAME,
                "{ \"firstUse\": false, \"supportedUnitsOfMeasurement\": [], \"validMcaSerialPrefixes\": [], \"selectedUnitOfMeasurement\": \"Psi\" }");
            var loaded = ApplicationSettings.Load();
            Assert.False(loaded.FirstUse);
            Assert.Equal(UnitOfMeasurementId.Psi, loaded.SelectedUnitOfMeasurement);
            Assert.Equal(new[] { "mbar", "bar", "psi", "kPa", "MPa", "Pa" }, loaded.SupportedUnitsOfMeasurement.Select(x => x.Abbreviation));
            Assert.Equal(new[] { "023", "024", "025" }, loaded.ValidMcaSerialPrefixes);
            Assert.Equal(Strings.Titania2FirmwareUpdateUrl, loaded.Titania2FirmwareUpdateUrl);

            // ... and written back by Save; Validate leaves an existing file alone.
            loaded.Save();
            ApplicationSettings.Validate();
            var saved = File.ReadAllText(PCATApplication.SETTINGS_FILENAME);
            Assert.Contains("\"kPa\"", saved);
            Assert.Contains("\"024\"", saved);
            Assert.False(ApplicationSettings.Load().FirstUse);
        }

        [Fact]
        public void AnUnreadableSettingsFileFailsTheLoadWithItsReason()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "{ \"firstUse\": ");

            var ex = Assert.Throws<ApplicationSettingsException>(() => ApplicationSettings.Load(path));
            Assert.StartsWith("Failed to load application settings:", ex.Message);
            File.Delete(path);
        }

        [Fact]
        public void FactoryModeIsOffUntilThisMachinesFingerPrintIsStored()
        {
            var settings = new ApplicationSettings();

            // Off for the empty stored value: the fingerprint is never empty; on once stored: it is stable.
            Assert.False(settings.FactoryModeActive(FingerPrint.Value));
            // No unlock code is shipped, so no entered code can match it.
            Assert.NotEqual(0, string.Compare(string.Empty, PCAT.Properties.Settings.Default.PCAT, true));

            settings.FingerPrint = FingerPrint.Value.ToLower();
            Assert.True(settings.FactoryModeActive(FingerPrint.Value));
        }
    }
}
