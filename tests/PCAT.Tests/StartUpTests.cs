using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PCAT.Core;
using PCAT.Logging;
using PCAT.Security;
using PCAT.Settings;
using PCAT.UI;
using Xunit;

namespace PCAT.Tests
{
    /// <summary>
    /// The main window's start-up and the unlock step, on the settings file of the test data
    /// folder. Each test begins as a new install: no settings file and none loaded.
    /// </summary>
    [Collection("settings file")]
    public class StartUpTests : IDisposable
    {
        public StartUpTests()
        {
            PcatBench.ForgetSettings();
        }

        public void Dispose()
        {
            ScreenLogger.SetScreenTarget(null);
            PcatBench.ForgetSettings();
        }

        /// <summary>
        /// Runs an action while a timer hands every open form other than the given ones to
        /// handle, so modal dialogs shown by the action get answered.
        /// </summary>
        private static void WhileAnswering(Action action, Action<Form> handle, params Form[] ignored)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (o, a) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Except(ignored).Where(x => x.Visible).ToList())
                    {
                        handle(form);
                    }
                };
                timer.Start();
                action();
            }
        }

        private static string WriteFirmwareReply(string version)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "{\"LatestFirmware\": \"" + version + "\"}");
            return new Uri(path).AbsoluteUri;
        }

        /// <summary>
        /// Creates the main window, confirming the first-use set-up if it asks; any other dialog
        /// is closed and fails the test.
        /// </summary>
        private static MainForm StartMainForm()
        {
            MainForm form = null;
            var unexpected = new List<string>();
            WhileAnswering(() => form = new MainForm(), dialog =>
            {
                if (dialog is StartUpDlg)
                {
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                else
                {
                    unexpected.Add(dialog.Text);
                    dialog.Close();
                }
            });
            Assert.Empty(unexpected);
            return form;
        }

        [Fact]
        public void FirstStartSetsUpTheSettingsAndTheFingerPrintStoredGivesFactoryMode()
        {
            // A new install: the settings file is created with first use set ...
            var settings = ApplicationSettingsManager.Instance;
            Assert.True(File.Exists(PCATApplication.SETTINGS_FILENAME));
            Assert.True(settings.FirstUse);
            settings.Titania1FirmwareUpdateUrl = WriteFirmwareReply("1.21");
            settings.Titania2FirmwareUpdateUrl = WriteFirmwareReply("1.24");

            // ... the first-use set-up creates the folders and clears it, the test commands load,
            // the latest firmware versions are fetched, and customer mode shows two tabs.
            using (var form = StartMainForm())
            {
                Assert.Equal("PCAT", form.Text);
                Assert.False(ApplicationSettings.Load().FirstUse);
                Assert.True(Directory.Exists(settings.DeviceLogFilePath));
                Assert.True(Directory.Exists(settings.DownloadFilePath));
                var testCommands = (Commands.TestCommands)typeof(MainForm).GetField("_testCommands", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Contains(testCommands.Panel, x => x.Name == "test_panel");
                Assert.Equal(Connectivity.InternetAvailable ? "1.21" : Strings.Titania1LatestFirmwareVersion, settings.LatestFirmwareVersionTitania1);
                Assert.Equal(Connectivity.InternetAvailable ? "1.24" : Strings.Titania2LatestFirmwareVersion, settings.LatestFirmwareVersionTitania2);
                Assert.Equal(new[] { "_ospreyTab", "_mcaTab" }, Tabs(form));
            }

            // This machine's fingerprint stored, as the unlock step stores it: factory mode.
            settings.FingerPrint = FingerPrint.Value;
            using (var form = StartMainForm())
            {
                Assert.Equal("PCAT (Factory Mode)", form.Text);
                Assert.Equal(7, Tabs(form).Length);
            }
        }

        private static string[] Tabs(Form form)
        {
            return ((TabControl)form.Controls.Find("_tabControl", true).Single()).TabPages.Cast<TabPage>().Select(x => x.Name).ToArray();
        }

        [Fact]
        public void TheUnlockStepRefusesAWrongCode()
        {
            string refusal = null;
            bool asked = false;

            using (var dialog = new SettingsDialog(FingerPrint.Value))
            {
                dialog.Show();
                var unlockButton = (Button)dialog.Controls.Find("_applicationModeButton", true).Single();
                Assert.Equal("Unlock PCAT", unlockButton.Text);

                WhileAnswering(unlockButton.PerformClick, form =>
                {
                    var input = form as InputDialog;
                    if (input != null)
                    {
                        asked = true;
                        input.Controls.OfType<TextBox>().Single().Text = "not-the-code";
                        ((Button)input.AcceptButton).PerformClick();
                    }
                    else
                    {
                        refusal = form.Text;
                        form.Close();
                    }
                }, dialog);
            }

            // The error box comes, and factory mode is not stored.
            Assert.True(asked);
            Assert.Equal("PCAT", refusal);
            Assert.Equal(string.Empty, ApplicationSettings.Load().FingerPrint);
        }
    }
}
