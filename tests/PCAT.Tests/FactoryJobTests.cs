/*
 * Runs PCAT's factory-mode jobs end to end through PcatBench. Each test starts the application,
 * may seed the device's JSON state through Change, connects, then clicks controls by their field
 * names. Run then polls the console until a chosen end text appears and the selected tab is
 * enabled again. Assertions check the slice of console written since the click, result picture
 * names, message boxes, and the device state file read back through State. Dispose stops the bench
 * after every test, so every test begins again from Start; the shared collection keeps these tests
 * from running in parallel with others that use the same settings file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PCAT.IO;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The factory-mode jobs of the Panel Test Commands, Unit Commands, Final Test, Returns and
    /// Advanced tabs and of the MCA tab's Production Actions, on the bench: each begins behind the
    /// unlock check as the unlock step leaves it and goes through the handlers the Designer wires.
    /// </summary>
    [Collection("settings file")]
    public class FactoryJobTests : IClassFixture<PcatBench>, IDisposable
    {
        private readonly PcatBench _bench;

        public FactoryJobTests(PcatBench bench)
        {
            _bench = bench;
        }

        public void Dispose()
        {
            _bench.Stop();
        }

        #region Self tests

        /// <summary>
        /// Five buttons share one job shape and differ only in the self test they send.
        /// </summary>
        [Fact]
        public void SelfTestButtonsRunThePanelOrTheBoxTestAndShowThePass()
        {
            Connect();
            // Each row gives the button, the picture that shows its result, and the command it
            // must send. The returns tab's without-MCA button sends the panel test, not the box
            // test.
            var buttons = new[]
            {
                new[] { "_panelFullSelfTest", "_panelFullTestResultImage", "SELF_TEST=PANEL" },
                new[] { "_unitFullSelfTestButton", "_unitSelfTestImage", "SELF_TEST=BOX" },
                new[] { "_finalFullSelfTestButton", "_finalFullSelfTestImage", "SELF_TEST=BOX" },
                new[] { "_returnsFullSelfTestWithMcaButton", "_returnsFullSelfTestWithMCAImage", "SELF_TEST=BOX" },
                new[] { "_returnsFullSelfTestWithoutMcaButton", "_returnsFullSelfTestWithoutMCAImage", "SELF_TEST=PANEL" }
            };

            foreach (var button in buttons)
            {
                // "Ready" is the text each job writes last, so waiting for it means waiting for
                // the whole reply sequence.
                var console = Run(button[0], "Ready");

                Assert.Contains("Sending: " + button[2], console);
                Assert.Contains("Received: FLASH OK", console);
                Assert.Contains("Self test passed", console);
                Assert.Equal("TestPassed", _bench.Picture(button[1]));
            }
        }

        [Fact]
        public void SelfTestFailsWhenAPartReportsFailed()
        {
            // Naming FLASH in "fail" makes the device report that part as failed, and that single
            // failed line is enough to fail the whole self test.
            Connect(state => state["fail"] = new JArray("FLASH"));

            var console = Run("_panelFullSelfTest", "Ready");

            Assert.Contains("Received: FLASH FAILED", console);
            Assert.Contains("Self test failed", console);
            Assert.Equal("TestFailed", _bench.Picture("_panelFullTestResultImage"));
        }

        [Fact]
        public void McaSelfTestPassesWithItsSensorsOk()
        {
            // The MCA buttons are enabled only once an MCA serial number is typed, which
            // ConnectMca does.
            ConnectMca();

            var console = Run("_mcaSelfTestButton", "Ready");

            Assert.Contains("Sending: MCA_SELF_TEST", console);
            Assert.Contains("Received: MCA SENSOR CH3 OK", console);
            Assert.Contains("MCA self test passed", console);
            Assert.Equal("TestPassed", _bench.Picture("_mcaSelfTestImage"));
        }

        [Fact]
        public void McaSelfTestFailsWhenASensorFails()
        {
            // Failing "MCA" makes the device report a failed sensor; here CH2 is the one named in
            // the reply.
            ConnectMca(state => state["fail"] = new JArray("MCA"));

            var console = Run("_mcaSelfTestButton", "Ready");

            Assert.Contains("Received: MCA SENSOR CH2 FAILED", console);
            Assert.Contains("MCA self test failed", console);
            Assert.Equal("TestFailed", _bench.Picture("_mcaSelfTestImage"));
        }

        #endregion

        #region Orientation

        [Fact]
        public void OrientationTestPassesOnTheUnitsMemsPass()
        {
            Connect();

            // The orientation job ends on its own pass/fail text rather than "Ready".
            var console = Run("_unitTestOrientationButton", "Orientation test");

            Assert.Contains("Sending: MEMS_TEST", console);
            Assert.Contains("Orientation test passed", console);
            Assert.Equal("TestPassed", _bench.Picture("_unitTestOrientationImage"));
        }

        [Fact]
        public void OrientationTestFailsOnTheUnitsMemsFail()
        {
            // A MEMS failure on the unit turns into the failed picture, not an error dialog.
            Connect(state => state["fail"] = new JArray("MEMS"));

            var console = Run("_unitTestOrientationButton", "Orientation test");

            Assert.Contains("Orientation test failed", console);
            Assert.Equal("TestFailed", _bench.Picture("_unitTestOrientationImage"));
        }

        [Fact]
        public void OrientationCalibrationZeroes100MbarSensorsFromEachTab()
        {
            // Channel 1 is given a copy of channel 2's settings, so both channels qualify and the
            // job sends a calibration for each.
            ConnectMca(state => state["channels"]["1"] = state["channels"]["2"].DeepClone());
            // A bench reading of 0.5 near zero is the condition the calibration is taken at.
            _bench.Device.Bench = 0.5;

            // The three tabs' buttons run the same job, so their console output is joined and
            // checked once.
            var console = Run("_unitOrientationCalButton", "Orientation calibration");
            console += Run("_finalOrientationCalButton", "Orientation calibration");
            console += Run("_mcaOrientationCalButton", "Orientation calibration");

            Assert.Contains("Sending: ORIENTATION_CAL,CH=1", console);
            Assert.Contains("Sending: ORIENTATION_CAL,CH=2", console);
            Assert.DoesNotContain("failed", console);
            // The returns tab's picture is expected to pass although its button is never clicked,
            // so one of the three jobs also updates it.
            foreach (var picture in new[] { "_unitOrientationCalImage", "_finalOrientationCalImage", "_returnsOrientationCalImage", "_mcaOrientationCalImage" })
            {
                Assert.Equal("TestPassed", _bench.Picture(picture));
            }

            // Both channels end with a tare of 200 in the device state, which shows the
            // calibration was stored and not just acknowledged.
            Assert.Equal(200, (int)State["channels"]["1"]["tare"]);
            Assert.Equal(200, (int)State["channels"]["2"]["tare"]);
        }

        [Fact]
        public void OrientationCalibrationIsRefusedForOtherSensorsAndOutOfFactoryMode()
        {
            ConnectMca();
            // Index 1 picks a sensor that is not 100 mbar, which both the unit and MCA buttons
            // refuse.
            _bench.Get<ComboBox>("_mcaSensorComboBox").SelectedIndex = 1;

            // An empty end text always matches, so Run waits only for the controls to come back.
            Run("_unitOrientationCalButton", string.Empty);
            Run("_mcaOrientationCalButton", string.Empty);

            // The two refusals use different wording, and they must appear in this order.
            Assert.Equal(new[] { "This operation is only required for 100 mbar sensors", "This is only valid for 100mbar sensors" }, _bench.Boxes);
            // With factory mode off, the refusal comes from the unlock check instead.
            _bench.Device.Change(state => state["factory_mode"] = false);

            var console = Run("_unitOrientationCalButton", "factory mode");

            // This checks the whole console, not just this click's slice, so it proves none of the
            // three clicks ever sent the calibration.
            Assert.DoesNotContain("ORIENTATION_CAL", _bench.Console);
            Assert.Contains("The unit must be in factory mode for this operation", console);
            Assert.Equal("TestFailed", _bench.Picture("_unitOrientationCalImage"));
        }

        #endregion

        #region GPS and single panel tests

        [Fact]
        public void GpsTestShowsTheUnitsFix()
        {
            Connect();

            var console = Run("_finalGPSTestButton", "Ready");

            Assert.Contains("Sending: TEST=GPS", console);
            Assert.Contains("TEST=GPS,FIX=1", console);
        }

        [Fact]
        public void GpsTestAsksForFactoryModeWhenTheUnitRefuses()
        {
            // Out of factory mode the unit answers the GPS test with INVALID COMMAND, and the job
            // ends on its factory mode message without reaching "Ready".
            Connect(state => state["factory_mode"] = false);

            var console = Run("_returnsTestGPSButton", "factory mode");

            Assert.Contains("Received: INVALID COMMAND", console);
            Assert.DoesNotContain("Ready", console);
        }

        [Fact]
        public void TestPanelAndReturnsCurrentTestsEchoTheUnitsCurrentAndStopOnAFailure()
        {
            Connect();

            var console = Run("_panelTestPanelButton", "Ready");

            Assert.Contains("Sending: TEST=PANEL", console);
            // The unit's reply line is echoed to the console as received.
            Assert.Contains("TEST=PANEL,CURRENT_UA=85", console);
            Assert.Contains("TEST=RETURNS,CURRENT_UA=85", Run("_returnsCurrentTestsButton", "Ready"));
            // From here on, the panel test fails on the device.
            _bench.Device.Change(state => state["fail"] = new JArray("PANEL"));

            // The longer 10000 ms limit, together with the check for no "timed out", shows the job
            // stops on the failure reply instead of waiting out a timeout.
            console = Run("_panelTestPanelButton", "Ready", 10000);

            Assert.Contains("Received: TEST PANEL FAILED", console);
            Assert.DoesNotContain("timed out", console);
        }

        #endregion

        #region Error log, battery flag, donor sensor

        [Fact]
        public void ClearErrorLogEmptiesTheUnitsLog()
        {
            Connect();

            var console = Run("_finalClearErrorLogButton", "Ready");

            Assert.Contains("Sending: CLEAR_ERRORS", console);
            // CLEARED=2 is the count of entries the device held before the clear, and the state
            // check below confirms the list is now empty.
            Assert.Contains("CLEAR_ERRORS=DONE,CLEARED=2", console);
            Assert.Empty(State["errors"]);
        }

        [Fact]
        public void ClearMcaErrorLogEmptiesTheMcasLog()
        {
            ConnectMca();

            var console = Run("_mcaClearMcaErrorLogButton", "Ready");

            Assert.Contains("Sending: MCA_CLEAR_ERRORS", console);
            // The MCA log held one entry, and "MCA error log cleared" is written only after the
            // device confirms the clear.
            Assert.Contains("MCA_ERRORS=CLEARED,CLEARED=1", console);
            Assert.Contains("MCA error log cleared", console);
            Assert.Empty(State["mca_errors"]);
        }

        [Fact]
        public void ViewErrorLogListsTheUnitsErrors()
        {
            Connect();

            var console = Run("_returnsViewErrorLogButton", "Ready");

            Assert.Contains("Sending: VIEW_ERRORS", console);
            // Both seeded error entries are listed before the end marker, and the job waits for
            // that marker.
            Assert.Contains("ERR=0x0012,TIME=1700000000", console);
            Assert.Contains("ERR=0x0031,TIME=1700003600", console);
            Assert.Contains("Received: ERROR_REPORT_COMPLETE", console);
        }

        [Fact]
        public void ResetBatteryWarningFlagClearsTheUnitsFlag()
        {
            Connect();

            var console = Run("_returnsResetBatteryFlagButton", "Ready");

            Assert.Contains("Sending: RESET_BATTERY_FLAG", console);
            // The job echoes the flag value the device reports, while the device's stored flag
            // becomes 0.
            Assert.Contains("Battery Flag=FFFF", console);
            Assert.Equal(0, (int)State["battery_flag"]);
        }

        [Fact]
        public void DonorSensorWipeClearsTheSensorsCalibration()
        {
            Connect();

            var console = Run("_returnsDonorSensorWipeButton", "Ready");

            Assert.Contains("Sending: DONOR_SENSOR_WIPE", console);
            Assert.Contains("WIPE=DONE", console);
            // The wipe clears both the low and high calibration marks of channel 1.
            Assert.False((bool)State["channels"]["1"]["low_done"]);
            Assert.False((bool)State["channels"]["1"]["high_done"]);
        }

        [Fact]
        public void JobsWaitingForAnEndMarkerStopWhenTheUnitNeverSendsIt()
        {
            // ConnectMca comes first so the MCA buttons are enabled for the loop below.
            ConnectMca();
            // without its serial number the unit answers each of these with INVALID COMMAND
            _bench.Device.Change(state => state.Remove("serial"));

            // Each of these jobs waits for its own end marker. They have to stop on an INVALID
            // COMMAND reply and report it with "Error: " instead of hanging.
            foreach (var button in new[] { "_returnsViewErrorLogButton", "_returnsResetBatteryFlagButton", "_returnsDonorSensorWipeButton", "_mcaSelfTestButton", "_mcaClearMcaErrorLogButton" })
            {
                var console = Run(button, "Error: ");

                Assert.Contains("Received: INVALID COMMAND", console);
            }

            // The whole console is checked here: none of the loop's MCA clear attempts may claim
            // success.
            Assert.DoesNotContain("MCA error log cleared", _bench.Console);
            Assert.Equal("TestFailed", _bench.Picture("_mcaSelfTestImage"));
        }

        #endregion

        #region Serial number and locale

        [Fact]
        public void SetSerialNumberGivesTheUnitItsNewNumber()
        {
            Connect();
            // Typing a valid number doesn't send it; only the button does.
            _bench.Get<TextBox>("_panelSerialNumber").Text = "02399999";

            // "Received" is the earliest end text, and Run also waits for the controls, so the
            // textbox checks below see the finished job.
            var console = Run("_panelSetSerialNumber", "Received");

            Assert.Contains("Sending: SERIAL=02399999", console);
            // On success, the connected serial number shows the new value and the entry box is
            // cleared.
            Assert.Equal("02399999", _bench.Get<TextBox>("_connectedSerialNumberTextBox").Text);
            Assert.Equal(string.Empty, _bench.Get<TextBox>("_panelSerialNumber").Text);
            Assert.Equal("02399999", (string)State["serial"]);
        }

        [Fact]
        public void AnInvalidSerialNumberIsRefused()
        {
            Connect();
            var entry = _bench.Get<TextBox>("_panelSerialNumber");

            // A non-numeric character is refused as it is typed: a message box appears and the
            // text is cleared. Until waits for that single box.
            entry.Text = "0239A";
            _bench.Until(() => _bench.Boxes.Count == 1);

            Assert.Equal("Serial No can only be numeric.", _bench.Boxes[0]);
            Assert.Equal(string.Empty, entry.Text);
            // Seven digits are refused before anything is sent.
            entry.Text = "0239999";
            Assert.Contains("Entered serial number is invalid", Run("_panelSetSerialNumber", "invalid"));
            // A leading minus passes the entry check, but the device's reply doesn't match, so the
            // job fails. Both the shown serial and the device's serial stay as they were.
            entry.Text = "-2399999";
            Assert.Contains("does not match device's response", Run("_panelSetSerialNumber", "Failed"));
            Assert.Equal("02312345", _bench.Get<TextBox>("_connectedSerialNumberTextBox").Text);
            Assert.Equal("02312345", (string)State["serial"]);
        }

        [Fact]
        public void LocaleChosenOnEitherTabIsSetOnTheUnitAndShownOnTheOther()
        {
            Connect();
            var final = _bench.Get<ComboBox>("_finalLocaleComboBox");
            var returns = _bench.Get<ComboBox>("_returnsLocaleComboBox");

            // Choose returns the console text the choice produced. Setting the locale on one tab
            // also selects it on the other tab and stores it on the device.
            Assert.Contains("Sending: COUNTRY=USA", _bench.Choose(final, "USA"));
            Assert.Equal("USA", returns.SelectedItem);
            Assert.Equal("USA", (string)State["locale"]);
            Assert.Contains("Device's locale successfully set to EU", _bench.Choose(returns, "EU"));
            Assert.Equal("EU", final.SelectedItem);
            Assert.Equal("EU", (string)State["locale"]);
        }

        #endregion

        #region Sensor configuration and Advanced

        [Fact]
        public void SensorConfigurationReadsTheSensorAndSetsACompatibleAddress()
        {
            // The firmware flag is set before connecting, because the detection message is written
            // during the connect.
            Connect(state => state["sensor_config_firmware"] = true);
            Assert.Contains("Sensor configuration firmware detected", _bench.Console);

            // Reading lists the sensor's serial, address and remaining writes, then picks the one
            // compatible entry in _unitSensorList.
            var console = Run("_unitSensorReadButton", "compatible sensors");

            Assert.Contains("Serial Number:    0x0012ABCD", console);
            Assert.Contains("Address:          0x48", console);
            Assert.Contains("Writes Remaining: 2", console);
            Assert.Contains("Found 1 compatible sensors", console);
            Assert.Equal("Osprey 7 bar (alternate address)", _bench.Get<ComboBox>("_unitSensorList").Text);

            // Setting the address asks for confirmation in a box naming both addresses. Each write
            // uses one of the sensor's remaining writes, so 2 becomes 1.
            console = Run("_unitSensorSetButton", "Writes Remaining");

            Assert.Contains("from 0x48 to 0x49", _bench.Boxes[0]);
            Assert.Contains("Address:          0x49", console);
            Assert.Contains("Writes Remaining: 1", console);
            // 0x49 is stored in the device state as the decimal 73.
            Assert.Equal(73, (int)State["channels"]["1"]["address"]);
        }

        [Fact]
        public void AdvancedTabSendsTypedCommandsAndOnlyLogsAnEmptyOne()
        {
            Connect();
            var tabs = _bench.Get<TabControl>("_tabControl");
            var box = _bench.Get<TextBox>("_advancedCommandTextBox");
            // The Advanced tab's serial thread runs only while that tab is selected, so it is
            // chosen before typing.
            tabs.SelectedTab = _bench.Get<TabPage>("_advancedTab");
            box.Text = "BATTERY";
            int from = _bench.Console.Length;

            // OnKeyDown is protected, so Raise calls it to simulate Return in the textbox.
            PcatBench.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            // The console is sliced from the length before the key press, so earlier output cannot
            // satisfy the wait.
            _bench.Until(() => _bench.Console.Substring(from).Contains("Received: CSS,FE9,2312345,17,BATTERY_MV=3420"));

            Assert.Contains("Sending: BATTERY", _bench.Console.Substring(from));
            box.Text = string.Empty;
            from = _bench.Console.Length;
            // An empty command is only logged: the console slice after the key press stays empty,
            // so nothing was sent.
            PcatBench.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Contains("Trying to send an empty command", _bench.Log);
            Assert.Equal(string.Empty, _bench.Console.Substring(from));

            // a port gone when the tab is chosen again ends the tab's thread with an error
            tabs.SelectedTab = _bench.Get<TabPage>("_returnsTab");
            var advanced = _bench.Get<AdvancedTabSerialThread>("_advancedTabSerialThread");
            // Renaming the device's port path makes the next open fail. The finally block renames
            // it back so later tests still find the port.
            File.Move(_bench.Device.PortName, _bench.Device.PortName + ".gone");
            try
            {
                tabs.SelectedTab = _bench.Get<TabPage>("_advancedTab");
                // The thread stops itself on the open failure, and Running going false shows it
                // didn't keep retrying.
                _bench.Until(() => !advanced.Running);
            }
            finally
            {
                File.Move(_bench.Device.PortName + ".gone", _bench.Device.PortName);
            }

            Assert.Contains("Failed to open the serial port in advanced tab thread", _bench.Log);
        }

        #endregion

        #region Helpers

        /// <summary>The stand-in's state as it is now.</summary>
        private JObject State => JObject.Parse(File.ReadAllText(_bench.Device.StateFile));

        /// <summary>Starts PCAT in factory mode, sets the stand-in's state and connects the device.</summary>
        private void Connect(Action<JObject> state = null)
        {
            // Starting the application comes first because Dispose stopped it after the previous
            // test.
            _bench.Start(factory: true);
            if (state != null)
            {
                // The state is changed before connecting, so anything read during the connect
                // already sees it.
                _bench.Device.Change(state);
            }

            _bench.Connect();
            // Every test depends on a live connection, so a failed connect stops the test here.
            Assert.Contains("Device is now connected", _bench.Console);
        }

        /// <summary>Connects the device and types the MCA's serial number, which enables its buttons.</summary>
        private void ConnectMca(Action<JObject> state = null)
        {
            Connect(state);
            // Typing a serial number here is what enables the MCA buttons; it is not sent to the
            // device.
            _bench.Get<TextBox>("_mcaSerialNumberTextBox").Text = "02400001";
        }

        /// <summary>
        /// Clicks a button and waits until the console shows the text and the job has given the
        /// controls back; returns what the job wrote on the console.
        /// </summary>
        private string Run(string button, string end, int timeoutMs = 20000)
        {
            // Starting the slice at the current length keeps earlier jobs' text out of both the
            // wait and the returned text.
            int from = _bench.Console.Length;
            _bench.Click(button);
            // Both parts must hold: the end text alone can appear while the job is still running,
            // and an enabled tab alone is true before the job starts.
            _bench.Until(() => _bench.Console.Substring(from).Contains(end) && _bench.Get<TabControl>("_tabControl").SelectedTab.Enabled, timeoutMs);
            return _bench.Console.Substring(from);
        }

        #endregion
    }
}
