/*
 * Covers the pressure gauge through two layers. First, the full application on PcatBench runs its
 * gauge menu and calibration jobs against the device and the gauge port. Then the
 * PressureGaugeHelper calls those jobs rely on are made directly on a SerialPort set up like the
 * application's own gauge port. The device's Bench value, in millibar, is the pressure the gauge
 * reports and the sensor reads. Lowering PressureGaugeStabalisationDuration shortens the waits
 * after each set point.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PCAT.Core;
using PCAT.Core.Exceptions;
using PCAT.PressureGauge;
using PCAT.Settings;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The gauge jobs (connect, unit of measurement, high cal from the gauge, test read, cal and
    /// test, zero output, TARE) on the bench with the device and gauge stand-ins, then the rules of
    /// PressureGaugeHelper they rest on, driven against the gauge stand-in on its pty.
    /// </summary>
    [Collection("settings file")]
    public class GaugeJobTests : IClassFixture<PcatBench>, IDisposable
    {
        private readonly PcatBench _bench;

        public GaugeJobTests(PcatBench bench)
        {
            _bench = bench;
        }

        public void Dispose()
        {
            _bench.Stop();
        }

        /// <summary>
        /// A module needs only its number and range for the helper calls here; Range is in bar, as
        /// the 2 and 7 bar modules show.
        /// </summary>
        private static GaugeModule Module(int number, double range) => new GaugeModule { Number = number, Range = range };

        /// <summary>A port on the gauge stand-in set up as MainForm sets up its gauge port (closed).</summary>
        private SerialPort GaugePort()
        {
            // Carriage return as NewLine and DTR on match the gauge's line protocol. The port is
            // returned closed, and GaugeUnits hands it over closed.
            return new SerialPort(_bench.Device.GaugePortName, 115200, Parity.None, 8, StopBits.One) { NewLine = "\r", DtrEnable = true, ReadTimeout = 2000, WriteTimeout = 1000 };
        }

        private UnitOfMeasurementId[] GaugeUnits(PressureGaugeModel model = PressureGaugeModel.Pace5000)
        {
            using (var port = GaugePort())
            {
                // Modules 1 and 2 are the two modules the bench gauge lists, so this reads the
                // unit of every module.
                return new[] { 1, 2 }.Select(x => PressureGaugeHelper.GetCurrentPaceModuleUnit(port, model, x)).ToArray();
            }
        }

        #region Jobs
        [Fact]
        public void ConnectingTheGaugeShowsItsModelListsItsModulesAndSetsTheirUnit()
        {
            _bench.Start();
            _bench.Connect();

            // Connecting the gauge also sets every module's unit to PCAT's unit, bar at this
            // point, which GaugeUnits confirms below.
            _bench.ConnectGauge();

            Assert.Equal("Pace5000", _bench.Get<TextBox>("_gaugeModelTextBox").Text);
            Assert.Equal("Connected", _bench.Picture("_gaugeConnectionImage"));
            // The module list shows each module's range as its label, in the gauge's order.
            Assert.Equal(new[] { "2 bar", "7 bar" }, _bench.Get<ComboBox>("_gaugeModulesComboBox").Items.Cast<object>().Select(x => x.ToString()));
            Assert.True(_bench.Get<ToolStripMenuItem>("_pressureGaugeZeroOutputPressureToolStripMenuItem").Enabled);
            Assert.True(_bench.Get<ToolStripMenuItem>("_pressureGaugeTareModules").Enabled);
            Assert.Contains("Pressure gauge is connected and ready", _bench.Console);
            Assert.Contains("Pressure gauge unit of measurement set to: bar", _bench.Console);
            Assert.Equal(new[] { UnitOfMeasurementId.Bar, UnitOfMeasurementId.Bar }, GaugeUnits());
            Assert.Empty(_bench.Boxes);

            // a port that then fails to open leaves no gauge: a high cal needs its typed value again
            var combo = _bench.Get<ComboBox>("_gaugeComPort");
            // A path with nothing behind it makes the port fail to open when chosen.
            combo.Items.Add(Path.Combine(_bench.Folder, "no-gauge"));
            _bench.Choose(combo, combo.Items[combo.Items.Count - 1]);
            _bench.Click("_ospreyCalHighButton");

            // The port error comes first. The high cal then finds no gauge to read from, so it
            // falls back to the typed value, which is empty.
            Assert.Equal(new[] { Strings.GaugePortError, "A high cal. pressure value is required." }, _bench.Boxes);
        }

        [Fact]
        public void ChangingTheUnitOfMeasurementRelabelsSavesItAndSetsTheGauge()
        {
            _bench.Start();
            _bench.ConnectGauge();
            // A typed high cal value in the old unit would be wrong in the new one, so changing
            // the unit is expected to clear it.
            _bench.Get<TextBox>("_ospreyHighCalPressureTextBox").Text = "3.5";

            var combo = _bench.Get<ComboBox>("_pcatUnitOfMeasurement");
            _bench.Choose(combo, combo.Items.Cast<SupportedUnitOfMeasurement>().Single(x => x.Id == UnitOfMeasurementId.Psi));

            Assert.Equal("psi", _bench.Get<Label>("_ospreyHighPressureUnitLabel").Text);
            Assert.Equal("psi", _bench.Get<Label>("_finalHighCalUnit").Text);
            Assert.Equal(string.Empty, _bench.Get<TextBox>("_ospreyHighCalPressureTextBox").Text);
            // The settings file is read back with a case-insensitive key, so only the stored
            // value's spelling is checked.
            var saved = JObject.Parse(File.ReadAllText(PCATApplication.SETTINGS_FILENAME));
            Assert.Equal("Psi", (string)saved.GetValue("SelectedUnitOfMeasurement", StringComparison.OrdinalIgnoreCase));
            Assert.Contains("PCAT's unit of measurement set to: psi", _bench.Console);
            // The gauge follows the change, and both modules now report psi.
            Assert.Equal(new[] { UnitOfMeasurementId.Psi, UnitOfMeasurementId.Psi }, GaugeUnits());
        }

        [Fact]
        public void HighCalTakesItsValueFromTheGaugeAndRefusesOneOutOfRange()
        {
            _bench.Start();
            _bench.Connect();
            _bench.ConnectGauge();
            // 3000 mbar is 3.000 bar, outside the accepted 3.400–3.600 bar band, so the cal is
            // refused with one box and nothing is sent.
            _bench.Device.Bench = 3000;

            _bench.Click("_ospreyCalHighButton");

            Assert.Contains("between 3.400 bar and 3.600 bar", Assert.Single(_bench.Boxes));

            _bench.Device.Bench = 3500;
            // At 3500 mbar the gauge's reading is inside the band and is sent to the device as
            // MBAR=3500.000.
            _bench.Click("_ospreyCalHighButton");

            Assert.Contains("CAL_HIGH,CH=1,MBAR=3500.000", _bench.Console);
            Assert.Contains("CH:1 " + Strings.CalibrationSuccessful + " High Cal", _bench.Console);
        }

        [Fact]
        public void TestReadComparesTheSensorWithTheGauge()
        {
            _bench.Start(factory: true);
            _bench.Connect();
            _bench.ConnectGauge();
            _bench.Device.Bench = 1500;

            // Test read compares the gauge's pressure with channel 1's own reading and needs
            // factory mode.
            _bench.Click("_finalTestReadButton");

            // A 1500 mbar reading (1.500 bar) is refused before any comparison is made.
            Assert.Contains("(1.500 bar) is not acceptable", _bench.Console);
            Assert.Equal("TestFailed", _bench.Picture("_finalTestReadImage"));

            _bench.Device.Bench = 2000;
            _bench.Click("_finalTestReadButton");

            Assert.Contains("CH:1 " + Strings.SensorTestPassed + ". Gauge: 2.000 bar, Sensor: 2.000 bar", _bench.Console);
            Assert.Equal("TestPassed", _bench.Picture("_finalTestReadImage"));

            // An offset of 10 on the channel makes the sensor read 2.010 bar against the gauge's
            // 2.000, and that 10 mbar gap fails the test.
            _bench.Device.Change(state => state["channels"]["1"]["offset"] = 10);
            _bench.Click("_finalTestReadButton");

            Assert.Contains("CH:1 " + Strings.SensorTestFailed + ". Gauge: 2.000 bar, Sensor: 2.010 bar", _bench.Console);
            Assert.Equal("TestFailed", _bench.Picture("_finalTestReadImage"));
        }

        [Fact]
        public void CalAndTestDrivesTheControllerCalibratesTestsAndVents()
        {
            _bench.Start(factory: true);
            _bench.Connect();
            _bench.ConnectGauge();
            // Shortened so each set point's settling wait takes 300 ms.
            ApplicationSettingsManager.Instance.PressureGaugeStabalisationDuration = 300;
            // Index 1 is the 7 bar module, which can reach the 3.4 bar the high cal sends.
            _bench.Get<ComboBox>("_gaugeModulesComboBox").SelectedIndex = 1;

            _bench.Click("_finalCalAndTestButton");

            Assert.Contains("CAL_HIGH,CH=1,BAR=3.4", _bench.Console);
            Assert.Contains("CH:1 " + Strings.SensorCalAndTestPassed, _bench.Console);
            Assert.Equal("TestPassed", _bench.Picture("_finalCalAndTestImage"));
            // After the test the output is vented, so the bench ends within ±50 mbar of zero. The
            // module units are left in bar.
            Assert.InRange(_bench.Device.Bench, -50, 50);
            Assert.Equal(new[] { UnitOfMeasurementId.Bar, UnitOfMeasurementId.Bar }, GaugeUnits());

            // a sensor address the schema does not list fails it and gives the controls back
            _bench.Device.Change(state => state["channels"]["1"]["address"] = 99);
            _bench.Click("_finalSerialPortReconnectButton");
            _bench.Click("_finalCalAndTestButton");

            // An unknown address stops the job with the failure message and the failed picture.
            // The button being enabled again shows the controls were given back.
            Assert.Contains("Failed high cal. & test: No sensor schema for address 99", _bench.Console);
            Assert.Equal("TestFailed", _bench.Picture("_finalCalAndTestImage"));
            Assert.True(_bench.Get<Button>("_finalCalAndTestButton").Enabled);
        }

        [Fact]
        public void ZeroOutputPressureVentsEveryModule()
        {
            _bench.Start();
            _bench.ConnectGauge();
            ApplicationSettingsManager.Instance.PressureGaugeStabalisationDuration = 300;
            // Starting from 1500 mbar shows the vent really brings the pressure down.
            _bench.Device.Bench = 1500;

            _bench.Click("_pressureGaugeZeroOutputPressureToolStripMenuItem");

            // Every listed module is vented in turn, each named by number and range.
            Assert.Contains("Setting output pressure to 0 for gauge module 1 (2 bar)", _bench.Console);
            Assert.Contains("Setting output pressure to 0 for gauge module 2 (7 bar)", _bench.Console);
            Assert.DoesNotContain("Failed to zero", _bench.Console);
            Assert.InRange(_bench.Device.Bench, -50, 50);
        }

        [Fact]
        public void TareModulesZeroesEveryModule()
        {
            _bench.Start();
            _bench.ConnectGauge();

            _bench.Click("_pressureGaugeTareModules");

            Assert.Contains("Performing TARE on Pace5000 module 2 - 7 bar", _bench.Console);
            // The success message is counted as written, misspelling included, and it appears once
            // per module.
            Assert.Equal(2, _bench.Console.Split('\n').Count(x => x.Contains("Module TARE successfull")));
        }
        #endregion

        #region PressureGaugeHelper rules
        [Fact]
        public void ModulesAreTheGaugePressureEntriesOfTheCatalogue()
        {
            // This model lists its ranges on one line, unlike the default model.
            _bench.Device.GaugeModel = "PACE1000";
            using (var port = GaugePort())
            {
                // The PACE1000 lists its ranges on one line after "P1"; a module's number is its place there.
                var modules = PressureGaugeHelper.GetGaugeModules(port, PressureGaugeModel.Pace1000);

                // The numbers are 2 and 3, not 1 and 2, because a module's number is its place on
                // that line.
                Assert.Equal(new[] { 2, 3 }, modules.Select(x => x.Number));
                // The description keeps the quotes from the gauge's reply.
                Assert.Equal(new[] { "\"2.0 barg\"", "\"7.0 barg\"" }, modules.Select(x => x.Description));
                // Range is read from the description as bar.
                Assert.Equal(new[] { 2.0, 7.0 }, modules.Select(x => x.Range));
            }
        }

        [Fact]
        public void AnUnknownModelIsRefused()
        {
            // A model name GetGaugeVersion does not recognise fails the connect with one box and
            // no connected picture.
            _bench.Start(gaugeModel: "DPI620");

            _bench.ConnectGauge();

            Assert.Equal("Pressure gauge is not responding on selected port", Assert.Single(_bench.Boxes));
            Assert.Equal("NotConnected", _bench.Picture("_gaugeConnectionImage"));
            using (var port = GaugePort())
            {
                // GetGaugeVersion is called on a port opened here.
                port.Open();
                Assert.Equal(PressureGaugeModel.Unknown, PressureGaugeHelper.GetGaugeVersion(port));
                // Listing modules for an Unknown model throws rather than returning an empty list.
                Assert.Throws<UnsupportedPressureGaugeException>(() => PressureGaugeHelper.GetGaugeModules(port, PressureGaugeModel.Unknown));
            }
        }

        [Fact]
        public void EveryUnitSetIsReadBack()
        {
            _bench.Device.GaugeModel = "PACE5000";
            using (var port = GaugePort())
            {
                // Every unit in the map is set and read back on the same module, so a missing or
                // wrong entry in either direction fails here.
                foreach (var unit in PaceCommands.GAUGE_UNITS_OF_MEASUREMENT.Keys)
                {
                    PressureGaugeHelper.SetModuleUnitOfMeasurement(port, PressureGaugeModel.Pace5000, Module(2, 7), unit);

                    Assert.Equal(unit, PressureGaugeHelper.GetCurrentPaceModuleUnit(port, PressureGaugeModel.Pace5000, 2));
                }
            }
        }

        [Fact]
        public void ASetPointIsWaitedForWithinItsBandOrUntilTheTimeout()
        {
            _bench.Device.GaugeModel = "PACE5000";
            _bench.Device.Bench = 0;
            ApplicationSettingsManager.Instance.PressureGaugeStabalisationDuration = 300;
            var module = Module(1, 2);
            using (var port = GaugePort())
            {
                // The output is switched on before any set point and switched off in finally, so a
                // failed assertion does not leave the controller holding pressure.
                PressureGaugeHelper.SetOutputControl(port, PressureGaugeModel.Pace5000, module, PressureGaugeOutputState.On);
                try
                {
                    // 1000 mbar is accepted when the reading settles within 990–1010.
                    Assert.InRange(PressureGaugeHelper.SetOutputPressure(port, PressureGaugeModel.Pace5000, module, 1000), 990, 1010);

                    // a vacuum is waited for within its own band
                    Assert.InRange(PressureGaugeHelper.SetOutputPressure(port, PressureGaugeModel.Pace5000, module, -500, 5000), -550, -450);

                    // beyond the 2 bar module's range: never reached
                    var error = Assert.Throws<PressureGaugeException>(() => PressureGaugeHelper.SetOutputPressure(port, PressureGaugeModel.Pace5000, module, 3500, 1500));
                    Assert.Contains("in an acceptable time", error.Message);
                }
                finally
                {
                    PressureGaugeHelper.SetOutputControl(port, PressureGaugeModel.Pace5000, module, PressureGaugeOutputState.Off);
                }
            }
        }
        #endregion
    }
}
