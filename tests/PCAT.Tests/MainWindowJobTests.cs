/*
 * Drives the main window on the shared PcatBench fixture the way a user would: it clicks menu
 * items and buttons through their wired handlers, then reads back labels, picture states, message
 * boxes, the console and the saved settings. Each test starts the window itself, in factory mode
 * where needed, and connects the simulated device only when it needs one. Dispose stops the bench
 * after every test. The "settings file" collection keeps these tests from running alongside others
 * that use the same saved settings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PCAT.IO;
using PCAT.Logging;
using PCAT.Settings;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The main window's own jobs (start, exit, menus, device connection, console) on the bench,
    /// through the handlers the Designer wires.
    /// </summary>
    [Collection("settings file")]
    public class MainWindowJobTests : IClassFixture<PcatBench>, IDisposable
    {
        /// <summary>
        /// xUnit builds one bench for the whole class and passes that same instance to every test's
        /// constructor.
        /// </summary>
        private readonly PcatBench _bench;

        public MainWindowJobTests(PcatBench bench)
        {
            _bench = bench;
        }

        public void Dispose()
        {
            // xUnit calls this after every test, pass or fail, so each test's Start is always
            // matched by a Stop.
            _bench.Stop();
        }

        [Fact]
        public void TheStatusBarListsTheDetectedPortsOnceTheWindowIsShown()
        {
            _bench.Start();

            // One port per device type is listed, and the port names come from the bench's
            // simulated device.
            Assert.Equal(string.Format("Detected Ports [OSPREY: 1, {0}]  [PACE: 1, {1}]", _bench.Device.PortName, _bench.Device.GaugePortName),
                _bench.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);
        }

        [Fact]
        public void ExitStopsTheAdvancedTabsPortUserAndLogsTheShutdown()
        {
            // Factory mode and a live connection come before the advanced tab is selected. Until
            // then polls, because Running need not be true the moment the tab changes.
            _bench.Start(factory: true);
            _bench.Connect();
            _bench.Get<TabControl>("_tabControl").SelectedTab = _bench.Get<TabPage>("_advancedTab");
            var advanced = _bench.Get<AdvancedTabSerialThread>("_advancedTabSerialThread");
            _bench.Until(() => advanced.Running);

            _bench.Click("_fileExitToolStripMenuItem");

            // Exit has to do three things: dispose the form, stop the advanced tab's thread and
            // write the shutdown line to the log.
            Assert.True(_bench.Form.IsDisposed);
            Assert.False(advanced.Running);
            Assert.Contains("PCAT Shutdown", _bench.Log);
        }

        [Fact]
        public void SettingsRefuseABadUploadUrlAndAMissingLogFolderAndSaveGoodOnes()
        {
            _bench.Start();
            var before = ApplicationSettingsManager.Instance.PressureTracUploadUrl;
            string url = "ftp://127.0.0.1/upload", folder = _bench.Folder + "/missing";
            // The handler reads url and folder each time a dialog opens, so reassigning them below
            // changes what the second Click types in.
            _bench.OnDialog = form =>
            {
                form.Controls.Find("_uploadUrlTextBox", true).Single().Text = url;
                form.Controls.Find("_logFileLocationTextBox", true).Single().Text = folder;
                ((Button)form.AcceptButton).PerformClick();
                return true;
            };

            _bench.Click("_fileSettingsToolStripMenuItem");

            // Each bad field raises its own box, the URL first and the folder second, and the URL
            // saved earlier stays unchanged.
            Assert.Equal(2, _bench.Boxes.Count);
            Assert.Contains("Upload URL must start with HTTP:// or HTTPS://", _bench.Boxes[0]);
            Assert.Contains(folder + Environment.NewLine + Environment.NewLine + "does not exist", _bench.Boxes[1]);
            Assert.Equal(before, ApplicationSettings.Load().PressureTracUploadUrl);

            url = _bench.WebUrl + "/other-upload";
            folder = _bench.Folder;
            _bench.Click("_fileSettingsToolStripMenuItem");

            // Still two boxes after the second pass, so both good values were accepted and written
            // to the settings file.
            Assert.Equal(2, _bench.Boxes.Count);
            Assert.Equal(url, ApplicationSettings.Load().PressureTracUploadUrl);
            Assert.Equal(folder, ApplicationSettings.Load().DeviceLogFilePath);
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            _bench.Start();
            string about = null;
            _bench.OnDialog = form =>
            {
                // Single throws unless the About dialog holds exactly one label.
                about = form.Controls.OfType<Label>().Single().Text;
                form.Close();
                return true;
            };

            _bench.Click("_helpAboutToolStripMenuItem");

            // The expected text is the program name and, on the next line, the version from the
            // same call the program uses.
            Assert.Equal("PCAT" + Environment.NewLine + "Version " + Program.GetApplicationVersionString(), about);
        }

        [Fact]
        public void TheDeviceConnectsFromTheOspreyComboAndReconnectsFromEachFactoryTab()
        {
            _bench.Start();
            _bench.Connect();

            Assert.Contains("Osprey Unit 02312345 connected", _bench.Console);
            Assert.Contains("Device is now connected. Found 3 channel(s)", _bench.Console);
            Assert.Equal("02312345", _bench.Get<TextBox>("_connectedSerialNumberTextBox").Text);
            Assert.Equal("Connected", _bench.Picture("_ospreyConnectionImage"));
            Assert.Equal("Connected", _bench.Picture("_mcaConnectedImage"));
            Assert.True(_bench.Get<Button>("_ospreyGetBatteryLevelButton").Enabled);

            _bench.Start(factory: true);
            _bench.Connect();
            // With the MCA reported absent, each factory-tab reconnect should find 1 channel
            // instead of the 3 found earlier, and the MCA image should turn to NotConnected.
            _bench.Device.Change(state => state["mca"] = false);
            foreach (var button in new[] { "_panelSerialPortReconnectButton", "_finalSerialPortReconnectButton", "_returnsSerialPortReconnectButton" })
            {
                // Clearing first means each Contains check sees only the current button's
                // reconnect.
                _bench.Click("_clearConsoleButton");
                _bench.Click(button);
                Assert.Contains("Found 1 channel(s)", _bench.Console);
            }

            Assert.Equal("NotConnected", _bench.Picture("_mcaConnectedImage"));
            // None of the connects or reconnects may raise a message box.
            Assert.Empty(_bench.Boxes);
        }

        [Fact]
        public void ClearEmptiesTheConsole()
        {
            _bench.Start();
            _bench.Connect();
            Assert.Contains("Device is now connected", _bench.Console);

            _bench.Click("_clearConsoleButton");

            Assert.Equal(string.Empty, _bench.Console);

            // from another thread too
            ScreenLogger.WriteLine("Ready");
            // Clear is called off the UI thread here; the task must finish without an exception
            // and still leave the console empty.
            var clear = Task.Run(() => ScreenLogger.Clear());
            _bench.Until(() => clear.IsCompleted);
            Assert.Null(clear.Exception);
            Assert.Equal(string.Empty, _bench.Console);
        }
    }
}
