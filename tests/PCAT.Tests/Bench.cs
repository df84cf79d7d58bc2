using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using PCAT.Device;
using PCAT.Logging;
using PCAT.Security;
using PCAT.Settings;
using PCAT.UI;

namespace PCAT.Tests
{
    /// <summary>
    /// The bench for job tests: the stand-ins, a settings file pointing at them, MainForm on the
    /// test thread. Use as IClassFixture&lt;PcatBench&gt; in [Collection("settings file")]; each test
    /// calls Start (and Connect), the test class's Dispose calls Stop.
    /// </summary>
    public sealed class PcatBench : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly Process _web;
        private readonly MemoryAppender _log = new MemoryAppender();
        private System.Windows.Forms.Timer _watcher;
        private readonly HashSet<Form> _handling = new HashSet<Form>();

        public PcatBench()
        {
            var run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            Device = new DeviceStandIn(run);
            File.WriteAllText(Path.Combine(run, "titania1.version"), "1.20");
            File.WriteAllText(Path.Combine(run, "titania2.version"), "1.23");
            var server = string.Format("-u \"{0}\" 0 \"{1}\"", Path.Combine(Device.StubsFolder, "http", "server.py"), run);
            _web = Process.Start(new ProcessStartInfo("python3", server) { UseShellExecute = false, RedirectStandardOutput = true });
            WebUrl = _web.StandardOutput.ReadLine().TrimEnd('/');
            Folder = Path.Combine(run, "files");
            BasicConfigurator.Configure(_log);
        }

        /// <summary>The device and gauge stand-ins (state: Device.Change(s => s["mca"] = false)).</summary>
        public DeviceStandIn Device { get; }

        /// <summary>The web stand-in's address, http://127.0.0.1:PORT.</summary>
        public string WebUrl { get; }

        /// <summary>Holds the settings' log, device-log, download and upload folders.</summary>
        public string Folder { get; }

        /// <summary>The running main window (null before Start).</summary>
        public MainForm Form { get; private set; }

        /// <summary>Each modal box since Start: a message box's text, another form's title.</summary>
        public List<string> Boxes { get; } = new List<string>();

        /// <summary>The answer to Yes/No (OK/Cancel) message boxes; OK boxes get OK.</summary>
        public DialogResult Answer { get; set; } = DialogResult.Yes;

        /// <summary>
        /// Handles other modal forms (SettingsDialog, InputDialog ...) while they are open; false
        /// has the form recorded and closed.
        /// </summary>
        public Func<Form, bool> OnDialog { get; set; }

        /// <summary>
        /// Resets the device stand-in, sets the gauge model, writes a settings file (first use done,
        /// folders made, addresses at the stand-in; factory: this machine's fingerprint stored, as the
        /// unlock step does), shows MainForm; modal boxes are answered from here on.
        /// </summary>
        public MainForm Start(bool factory = false, string gaugeModel = "PACE5000")
        {
            Stop();
            Device.Reset();
            Device.GaugeModel = gaugeModel;
            Func<string, string> folder = name => Directory.CreateDirectory(Path.Combine(Folder, name)).FullName;
            var settings = ApplicationSettingsManager.Instance;
            settings.FirstUse = false;
            settings.LogFilePath = folder("log");
            settings.DeviceLogFilePath = folder("device-logs");
            settings.DownloadFilePath = folder("downloads");
            settings.UploadedFilePath = folder("uploaded");
            settings.Key = "pcat-stand-in-key";
            settings.FingerPrint = factory ? FingerPrint.Value : string.Empty;
            settings.Titania1FirmwareUpdateUrl = WebUrl + "/firmware/titania1";
            settings.Titania2FirmwareUpdateUrl = WebUrl + "/firmware/titania2";
            settings.PressureTracUploadUrl = WebUrl + "/upload";
            settings.DirectoryCustomerLookupUrl = WebUrl + "/DirectoryServices/PortiaCustomerInformationLookup.asmx";
            settings.DirectoryDeviceRouteCodeLookupUrl = WebUrl + "/DirectoryServices/PortiaMessageRoutes.asmx";
            settings.Save();
            if (Program.SensorSchemas == null)
            {
                typeof(Program).GetProperty("SensorSchemas").SetValue(null, SensorSchemaCollection.Load());
            }

            Boxes.Clear();
            Answer = DialogResult.Yes;
            OnDialog = null;
            _log.Clear();
            _watcher = new System.Windows.Forms.Timer { Interval = 100 };
            _watcher.Tick += (o, a) => AnswerBoxes();
            _watcher.Start();
            Form = new MainForm();
            Form.Show();
            Until(() => Form.Visible);
            return Form;
        }

        /// <summary>Connects the device as the user does: opens the Osprey combo, picks its port, commits.</summary>
        public void Connect() => Connect("_ospreyComPort", Device.PortName);

        /// <summary>Connects the gauge the same way, from the gauge combo.</summary>
        public void ConnectGauge() => Connect("_gaugeComPort", Device.GaugePortName);

        private void Connect(string comboName, string port)
        {
            var combo = Get<ComboBox>(comboName);
            Raise(combo, "OnClick", EventArgs.Empty);
            Choose(combo, port);
        }

        /// <summary>Chooses an item of a combo as the user does; returns what the job wrote on the console.</summary>
        public string Choose(ComboBox combo, object item)
        {
            int from = Console.Length;
            combo.SelectedItem = item;
            Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
            return Console.Substring(from);
        }

        /// <summary>Calls a control's On... method (e.g. "OnKeyDown"), as the user's action does.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        /// <summary>A MainForm field by its Designer name, e.g. Get&lt;PictureBox&gt;("_unitSelfTestImage").</summary>
        public T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, Members).GetValue(Form);
        }

        /// <summary>
        /// Clicks a button or menu item by its Designer name, first selecting the tab it sits on as
        /// the user would; a disabled button does nothing. Returns when the handler returns.
        /// </summary>
        public void Click(string name)
        {
            var item = Get<object>(name);
            var tabs = Get<TabControl>("_tabControl");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().FirstOrDefault(x => item is Control && x.Contains((Control)item)) ?? tabs.SelectedTab;
            (item as ToolStripItem)?.PerformClick();
            (item as IButtonControl)?.PerformClick();
        }

        /// <summary>Pumps messages until the condition holds; fails after the timeout, showing the console.</summary>
        public void Until(Func<bool> condition, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    throw new TimeoutException("Condition not met; console:" + Environment.NewLine + Console);
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>The console text (what ScreenLogger wrote).</summary>
        public string Console => Get<TextBox>("_consoleTextBox").Text;

        /// <summary>The application log's messages since Start (what PCAT.log receives).</summary>
        public string Log => string.Join(Environment.NewLine, _log.GetEvents().Select(x => x.RenderedMessage));

        /// <summary>
        /// Which of Images (TestPassed, TestFailed, Connected, NotConnected) a picture box shows,
        /// e.g. Assert.Equal("TestPassed", bench.Picture("_unitSelfTestImage")).
        /// </summary>
        public string Picture(string name)
        {
            var shown = Bytes(Get<PictureBox>(name).Image);
            return new[] { "TestPassed", "TestFailed", "Connected", "NotConnected" }.FirstOrDefault(x => Bytes((Image)Images.ResourceManager.GetObject(x)).SequenceEqual(shown));
        }

        private static byte[] Bytes(Image image)
        {
            return image == null ? new byte[0] : (byte[])new ImageConverter().ConvertTo(image, typeof(byte[]));
        }

        private void AnswerBoxes()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible && _handling.Add(x)).ToList())
            {
                // Answered from the message queue, not in the tick: Mono does not re-enter a
                // timer's tick, and a handler may bring up boxes of its own.
                form.BeginInvoke(new Action(() =>
                {
                    var message = form.GetType().GetField("msgbox_text", Members);
                    if (message != null)
                    {
                        Boxes.Add((string)message.GetValue(form));
                        var buttons = (MessageBoxButtons)form.GetType().GetField("msgbox_buttons", Members).GetValue(form);
                        form.DialogResult = buttons == MessageBoxButtons.OK ? DialogResult.OK : Answer;
                    }
                    else if (OnDialog == null || !OnDialog(form))
                    {
                        Boxes.Add(form.Text);
                        form.DialogResult = DialogResult.Cancel;
                    }

                    _handling.Remove(form);
                }));
            }
        }

        /// <summary>
        /// Closes the window as the user does, if still open, and removes the settings file.
        /// </summary>
        public void Stop()
        {
            if (Form != null && !Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }

            _watcher?.Dispose();
            ScreenLogger.SetScreenTarget(null);
            ForgetSettings();
        }

        /// <summary>Removes the settings file and the settings loaded from it, as on a new install.</summary>
        internal static void ForgetSettings()
        {
            File.Delete(PCATApplication.SETTINGS_FILENAME);
            typeof(ApplicationSettingsManager).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            ((Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(_log);
            _web.Kill();
            _web.Dispose();
            Device.Dispose();
        }
    }
}
