/*
 * Checks the data files the tool loads. The test command file must hold each command the handlers
 * look up by name, and a broken or absent file loads as null. Sensor schemas must be found by
 * number or text and have consistent calibration values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PCAT.Commands;
using PCAT.Device;
using Xunit;

namespace PCAT.Tests
{
    public class DataFileTests
    {
        [Fact]
        public void TheTestCommandFileHoldsEveryCommandTheHandlersLookUp()
        {
            var commands = TestCommands.Load();

            // Common_GetTestCommand compares the lower-cased stored name with the handler's text.
            foreach (var name in new[] { "gps", "clear_errors", "micro_awake", "micro_sleep", "micro_off", "test_returns",
                "view_errors", "reset_battery_flag", "donor_sensor_wipe", "mca_self_test", "mca_clear_errors", "test_panel",
                "modem", "sensor", "flash", "eeprom" })
            {
                // SingleOrDefault throws when a name matches twice, so each name must appear
                // exactly once in Panel and must have command text.
                var command = commands.Panel.Where(x => x.Name.ToLower() == name).SingleOrDefault();
                Assert.True(command != null && !string.IsNullOrEmpty(command.CommandText), name);
            }

            foreach (var name in new[] { "factory_mode_on", "factory_mode_off" })
            {
                // The factory mode commands are looked up in Unit, not Panel, and each must
                // likewise appear once.
                Assert.NotNull(commands.Unit.Where(x => x.Name.ToLower() == name).SingleOrDefault());
            }
        }

        [Fact]
        public void ABrokenOrMissingTestCommandFileGivesNull()
        {
            var path = Path.GetTempFileName();
            // The JSON is cut off mid-object, so it cannot be parsed.
            File.WriteAllText(path, "{ \"Panel\": [ { \"Name\": ");

            Assert.Null(TestCommands.Load(path));
            File.Delete(path);
            // The same path after deletion covers the missing-file case.
            Assert.Null(TestCommands.Load(path));
        }

        [Fact]
        public void SensorSchemasAreFoundByAddressNumberOrText()
        {
            var schemas = SensorSchemaCollection.Load();

            // An address as a number and as text must return the same schema object.
            Assert.Same(schemas[72], schemas["72"]);
            // An address with no schema throws KeyNotFoundException rather than giving null.
            Assert.Throws<KeyNotFoundException>(() => schemas[255]);
            // The orientation calibration needs a sensor of 100 mbar or less.
            Assert.Contains(schemas.Sensors, x => x.MaxPressure <= 100);
            // Each sensor's high calibration pressure must lie within its own tolerances, bounds
            // included.
            Assert.All(schemas.Sensors, x => Assert.True(x.HighCalTolerances.Lower <= x.HighCalPressure && x.HighCalPressure <= x.HighCalTolerances.Upper, x.Name));
        }
    }
}
