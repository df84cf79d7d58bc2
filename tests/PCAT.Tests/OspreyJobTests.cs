/*
 * Exercises the device-control and calibration buttons on the Osprey, Osprey MCA and factory tabs
 * against the bench's simulated unit. Each action is checked three ways: the Sending and Received
 * lines on the console, any message boxes, and the unit's state as saved in its JSON state file.
 * Before clicking, tests set the simulated sensor's reading through Device.Bench and change other
 * unit state through Device.Change. Helpers pick an MCA channel the way a user does, take the
 * console's last lines, and read the state file or one channel from it. Dispose stops the bench
 * after each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The device jobs of the Osprey and Osprey MCA tabs (silent mode, power down, battery,
    /// instant read, zero offset, low and high calibration with a typed value), and the same
    /// calibrations on the factory Final Test, Returns and Unit Commands tabs, on the bench,
    /// through the handlers the Designer wires.
    /// </summary>
    [Collection("settings file")]
    public class OspreyJobTests : IClassFixture<PcatBench>, IDisposable
    {
        /// <summary>
        /// Typed into the MCA serial box before a channel is picked. The MCA tab's device log file
        /// is named after it.
        /// </summary>
        private const string McaSerialNumber = "02400001";
        private readonly PcatBench _bench;

        public OspreyJobTests(PcatBench bench)
        {
            _bench = bench;
        }

        public void Dispose()
        {
            _bench.Stop();
        }

        #region Osprey tab

        [Fact]
        public void SilentModeOffAndOnSwitchTheUnitsFactoryMode()
        {
            _bench.Start();
            _bench.Connect();

            _bench.Click("_ospreyFactoryModeOffButton");

            Assert.Contains("Sending: FACTORY_MODE=OFF", _bench.Console);
            Assert.Contains("Received: CSS,FEA,2312345,17,FACTORY_MODE=OFF", _bench.Console);
            // The state file shows the unit itself switched mode; the console echo alone would not
            // prove that.
            Assert.False((bool)State()["factory_mode"]);

            _bench.Click("_ospreyFactoryModeOnButton");

            Assert.Contains("Received: CSS,FEA,2312345,17,FACTORY_MODE=ON", _bench.Console);
            // Ready as the console's last line marks the job as finished.
            Assert.EndsWith("Ready", _bench.Console.TrimEnd());
            Assert.True((bool)State()["factory_mode"]);
            Assert.Equal("Connected", _bench.Picture("_ospreyConnectionImage"));
        }

        [Fact]
        public void PowerDownAndUnitOffLeaveTheUnitDisconnected()
        {
            _bench.Start(factory: true);
            // Both buttons go through the same steps. Connect is repeated each round because the
            // previous button left the unit disconnected.
            foreach (var button in new[] { "_ospreyPowerDownButton", "_unitUnitOffButton" })
            {
                _bench.Connect();
                Assert.Equal("Connected", _bench.Picture("_ospreyConnectionImage"));

                _bench.Click(button);

                // Tail(2) and Tail(1) fix the order: the unit's power-down reply, then the
                // turning-off notice, are the last two lines.
                Assert.Contains("Received: POWER DOWN IN 5 SECONDS", Tail(2));
                Assert.EndsWith("The unit is turning off...", Tail(1));
                Assert.Equal("NotConnected", _bench.Picture("_ospreyConnectionImage"));
                Assert.Equal(string.Empty, _bench.Get<TextBox>("_connectedSerialNumberTextBox").Text);
                Assert.False(_bench.Get<Button>("_ospreyGetBatteryLevelButton").Enabled);
            }
        }

        [Fact]
        public void BatteryLevelIsShownAndNewBatteryIsSentOnlyWhenConfirmed()
        {
            _bench.Start();
            _bench.Connect();

            _bench.Click("_ospreyGetBatteryLevelButton");

            Assert.Contains("Sending: BATTERY", _bench.Console);
            Assert.Contains("Received: CSS,FE9,2312345,17,BATTERY_MV=3420,BATTERY_FLAG=1", _bench.Console);

            // Answer sets what the confirmation box returns. No must send nothing, so the stored
            // 3420 mV stays.
            _bench.Answer = DialogResult.No;
            _bench.Click("_ospreyNewBatteryButton");

            Assert.Equal(new[] { "Have you replaced the battery?" }, _bench.Boxes);
            Assert.DoesNotContain("NEW_BATTERY", _bench.Console);
            Assert.Equal(3420, (int)State()["battery_mv"]);

            _bench.Answer = DialogResult.Yes;
            _bench.Click("_ospreyNewBatteryButton");

            // After Yes, the unit's reported level moves from 3420 to 3600 and the state file
            // agrees.
            Assert.Contains("Sending: NEW_BATTERY", _bench.Console);
            Assert.Contains("Received: CSS,FE9,2312345,17,BATTERY_MV=3600,BATTERY_FLAG=1", _bench.Console);
            Assert.EndsWith("Ready", _bench.Console.TrimEnd());
            Assert.Equal(3600, (int)State()["battery_mv"]);
        }

        [Fact]
        public void InstantReadAndMcaReadPressureShowTheChannelsReading()
        {
            _bench.Start();
            _bench.Connect();
            // Bench sets the pressure the simulated sensor reads. 1234 comes back as
            // PRESSURE=1234.000 for channel 1 here and for MCA channel 3 below.
            _bench.Device.Bench = 1234;

            _bench.Click("_ospreyInstantReadButton");

            Assert.Contains("Received: CSS,FE1,2312345,17,CH=1,PRESSURE=1234.000,UNIT=MBAR", _bench.Console);

            SelectMcaChannel(3);
            _bench.Click("_mcaReadPressureButton");

            Assert.Contains("Received: CSS,FE1,2312345,17,CH=3,PRESSURE=1234.000,UNIT=MBAR", _bench.Console);
        }

        [Fact]
        public void OspreyTabCalibratesChannel1WithTheTypedValue()
        {
            _bench.Start();
            _bench.Connect();
            _bench.Device.Bench = 20;

            _bench.Click("_ospreyZeroOffsetButton");

            // With the sensor at 20, the unit reports and stores a tare count of 250 on channel 1.
            Assert.Contains("Received: CSS,FE4,2312345,17,CH=1,TARE_OFFSET_COUNT=250", _bench.Console);
            Assert.DoesNotContain("Sensor zero offset failed", _bench.Console);
            Assert.Equal(250, (int)Channel(1)["tare"]);

            // Low calibration runs with the sensor at 0 and sends 0.0 mbar, and the stored tare
            // goes back to 0.
            _bench.Device.Bench = 0;
            _bench.Click("_ospreyCalLowButton");

            Assert.Contains("Sending: CAL_LOW,CH=1,MBAR=0.0", _bench.Console);
            Assert.Contains("CH:1 Calibration successful Low Cal", _bench.Console);
            Assert.Equal(0, (int)Channel(1)["tare"]);

            // the typed value is in the program's unit (bar on a new install), sent in mbar
            _bench.Device.Bench = 3450;
            // 3.45 is typed in bar and becomes MBAR=3450.000 in the command, the same value the
            // sensor reads.
            _bench.Get<TextBox>("_ospreyHighCalPressureTextBox").Text = "3.45";
            _bench.Click("_ospreyCalHighButton");

            Assert.Contains("Sending: CAL_HIGH,CH=1,MBAR=3450.000", _bench.Console);
            Assert.Contains("CH:1 Calibration successful High Cal", _bench.Console);
            Assert.Equal(3450.0, (double)Channel(1)["high_mbar"]);
            // No message box may appear anywhere in the sequence.
            Assert.Empty(_bench.Boxes);
        }

        [Fact]
        public void OspreyTabRefusesANonNumericEmptyOrOutOfRangeHighCalValue()
        {
            _bench.Start();
            _bench.Connect();
            var textBox = _bench.Get<TextBox>("_ospreyHighCalPressureTextBox");

            // Setting Text alone triggers the numeric check, with no click: the box warns and the
            // field is cleared.
            textBox.Text = "3.4x";

            Assert.Equal(new[] { "High Pressure value can only be numeric." }, _bench.Boxes);
            Assert.Equal(string.Empty, textBox.Text);

            _bench.Click("_ospreyCalHighButton");

            // Because the field was cleared, the high-cal button refuses with the required-value
            // message as the second box.
            Assert.Equal("A high cal. pressure value is required.", _bench.Boxes[1]);

            textBox.Text = "1";
            _bench.Click("_ospreyCalHighButton");

            // 1 bar lies outside 3.400–3.600 bar, so nothing is sent, channel 1 keeps 3500 mbar
            // and the button stays enabled.
            Assert.Equal("The pressure is out of range for the high calibration. It must lie between 3.400 bar and 3.600 bar.", _bench.Boxes[2]);
            Assert.DoesNotContain("CAL_HIGH", _bench.Console);
            Assert.Equal(3500.0, (double)Channel(1)["high_mbar"]);
            Assert.True(_bench.Get<Button>("_ospreyCalHighButton").Enabled);
        }

        #endregion

        #region Osprey MCA tab

        [Fact]
        public void McaTabCalibratesTheSelectedChannelWithTheTypedValue()
        {
            _bench.Start();
            _bench.Connect();
            // Channel 2 is picked before zeroing. With the sensor at 2, the unit stores a tare of
            // 800 on that channel.
            SelectMcaChannel(2);
            _bench.Device.Bench = 2;

            _bench.Click("_mcaZeroOffsetButton");

            Assert.Contains("Received: CSS,FE4,2312345,17,CH=2,TARE_OFFSET_COUNT=800", _bench.Console);
            Assert.Equal(800, (int)Channel(2)["tare"]);

            _bench.Device.Bench = 0;
            _bench.Click("_mcaCustomerCalLowButton");

            Assert.Contains("CH:2 Calibration successful Low Cal", _bench.Console);

            _bench.Device.Bench = 49;
            // 0.049 bar becomes 49.000 mbar. Only channel 2's high point changes; channel 1 keeps
            // 3500.
            _bench.Get<TextBox>("_mcaHighCalPressureTextBox").Text = "0.049";
            _bench.Click("_mcaCalHighButton");

            Assert.Contains("Sending: CAL_HIGH,CH=2,MBAR=49.000", _bench.Console);
            Assert.Contains("CH:2 Calibration successful High Cal", _bench.Console);
            Assert.Equal(49.0, (double)Channel(2)["high_mbar"]);
            Assert.Equal(3500.0, (double)Channel(1)["high_mbar"]);

            // logged under the MCA's own serial number
            var log = File.ReadAllText(Path.Combine(_bench.Folder, "device-logs", "MCA_" + McaSerialNumber + ".txt"));
            Assert.Contains("CH:2 Calibration successful Low Cal", log);
            Assert.Contains("CH:2 Calibration successful High Cal", log);
        }

        [Fact]
        public void McaTabZeroOffsetAndLowCalFailWithNothingFittedOnTheChannel()
        {
            _bench.Start();
            _bench.Connect();
            // With the MCA reported absent, channel 2 answers SENSOR_ERROR to both zero offset and
            // low cal.
            _bench.Device.Change(state => state["mca"] = false);
            SelectMcaChannel(2);

            _bench.Click("_mcaZeroOffsetButton");

            Assert.Contains("Received: CSS,FE4,2312345,17,CH=2,SENSOR_ERROR", _bench.Console);
            Assert.EndsWith("Sensor zero offset failed", Tail(1));

            _bench.Click("_mcaCustomerCalLowButton");

            Assert.Contains("Received: CSS,FE5,2312345,17,CH=2,SENSOR_ERROR", _bench.Console);
            Assert.EndsWith("CH:2 Calibration failed Low Cal", Tail(1));
            // The zero offset button is enabled again after the failures.
            Assert.True(_bench.Get<Button>("_mcaZeroOffsetButton").Enabled);
        }

        #endregion

        #region Final Test and Returns tabs (factory)

        [Fact]
        public void FinalTabCalibratesChannel1SettingTheUnitsTimeAndRefusesANonNumericValue()
        {
            _bench.Start(factory: true);
            _bench.Connect();
            // The unit's clock offset is set to -86400. After this tab's high calibration, it must
            // lie within 60 either way.
            _bench.Device.Change(state => state["clock_offset"] = -86400);

            _bench.Click("_finalCalLowButton");

            Assert.Contains("Sending: CAL_LOW,CH=1,MBAR=0.0", _bench.Console);
            Assert.Contains("CH:1 Calibration successful Low Cal", _bench.Console);

            _bench.Get<TextBox>("_finalHighCalTextBox").Text = "three";
            _bench.Click("_finalHighCalButton");

            // A non-numeric value fails before anything is sent, and the console ends with an
            // Operation failed line.
            Assert.Contains("Operation failed: ", Tail(1));
            Assert.DoesNotContain("CAL_HIGH", _bench.Console);

            _bench.Device.Bench = 3450;
            _bench.Get<TextBox>("_finalHighCalTextBox").Text = "3.45";
            _bench.Click("_finalHighCalButton");

            // This tab also writes a line containing "for the high calibration" to the console,
            // alongside the successful CAL_HIGH.
            Assert.Contains("for the high calibration", _bench.Console);
            Assert.Contains("Sending: CAL_HIGH,CH=1,MBAR=3450.000", _bench.Console);
            Assert.Contains("CH:1 Calibration successful High Cal", _bench.Console);
            Assert.InRange((int)State()["clock_offset"], -60, 60);
            Assert.Equal(3450.0, (double)Channel(1)["high_mbar"]);
            Assert.True(_bench.Get<Button>("_finalHighCalButton").Enabled);
        }

        [Fact]
        public void ReturnsTabHighCalFailsWhenTheUnitRefusesItAndPassesWhenItAccepts()
        {
            _bench.Start(factory: true);
            _bench.Connect();

            _bench.Click("_returnsCalLowButton");

            Assert.Contains("CH:1 Calibration successful Low Cal", _bench.Console);

            // 3450 mbar typed while the sensor sees 0: the unit refuses the slope
            _bench.Get<TextBox>("_returnsHighCalTextBox").Text = "3.45";
            _bench.Click("_returnsHighCalButton");

            // The unit refuses with ALLOWED_VARIANCE_EXCEEDED, the console ends on the failure
            // line and channel 1 keeps 3500 mbar.
            Assert.Contains("Received: CSS,FE5,2312345,17,CH=1,ALLOWED_VARIANCE_EXCEEDED", _bench.Console);
            Assert.EndsWith("CH:1 Calibration failed High Cal", Tail(1));
            Assert.Equal(3500.0, (double)Channel(1)["high_mbar"]);

            // With the sensor now at 3450, the same click with the same typed value succeeds.
            _bench.Device.Bench = 3450;
            _bench.Click("_returnsHighCalButton");

            Assert.EndsWith("CH:1 Calibration successful High Cal", Tail(1));
            Assert.Equal(3450.0, (double)Channel(1)["high_mbar"]);
        }

        #endregion

        /// <summary>Types the MCA's serial number and picks the channel as the user does.</summary>
        private void SelectMcaChannel(int channel)
        {
            // The serial number goes in first, as a user would type it, before the channel is
            // chosen.
            _bench.Get<TextBox>("_mcaSerialNumberTextBox").Text = McaSerialNumber;
            // The combo's first entry is channel 2, so the index is channel - 2; for example,
            // channel 3 is index 1.
            _bench.Get<ComboBox>("_mcaSensorComboBox").SelectedIndex = channel - 2;
        }

        /// <summary>The console's last lines.</summary>
        private string Tail(int lines)
        {
            // Carriage returns and trailing blank lines are dropped so only visible lines are
            // counted.
            var all = _bench.Console.Replace("\r", string.Empty).TrimEnd().Split('\n');
            // Takes the last lines entries, or all of them when the console is shorter. For
            // example, 5 entries with lines = 2 joins entries 3 and 4.
            return string.Join("\n", all, Math.Max(0, all.Length - lines), Math.Min(lines, all.Length));
        }

        private JObject State()
        {
            // Reads the state file again on every call, so each assertion sees the unit's latest
            // state.
            return JObject.Parse(File.ReadAllText(_bench.Device.StateFile));
        }

        private JToken Channel(int number)
        {
            // Channels are keyed by their number as a string, such as "2".
            return State()["channels"][number.ToString()];
        }
    }
}
