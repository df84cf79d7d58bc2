using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using Newtonsoft.Json.Linq;

namespace PCAT.Tests
{
    /// <summary>
    /// The device stand-in (stubs/serial) on its own pty in a temporary run folder, started with
    /// stubs/serial/start and stopped when the tests are done. The test project's run settings
    /// preload the modem-control library, so ports open with DTR on as in the program.
    /// </summary>
    public sealed class DeviceStandIn : IDisposable
    {
        private readonly string _start;
        private readonly string _runFolder;
        private string _gaugeModel = "PACE5000";

        public DeviceStandIn()
            : this(Path.Combine(Path.GetTempPath(), "pcat-device-" + Guid.NewGuid().ToString("N")))
        {
        }

        /// <summary>
        /// The stand-ins in the given run folder (PcatBench's: the one the registry path names).
        /// </summary>
        internal DeviceStandIn(string runFolder)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "serial", "start")))
            {
                folder = Path.GetDirectoryName(folder);
            }

            _start = Path.Combine(folder, "stubs", "serial", "start");
            _runFolder = runFolder;
            Directory.CreateDirectory(_runFolder);
            Run("start");
        }

        public string PortName => Path.Combine(_runFolder, "device");

        public string GaugePortName => Path.Combine(_runFolder, "gauge");

        internal string StubsFolder => Path.GetDirectoryName(Path.GetDirectoryName(_start));

        /// <summary>
        /// The gauge stand-in's model (PCAT_GAUGE_MODEL, e.g. "PACE1000"); setting another one
        /// restarts the gauge stand-in as that model, the device keeps running.
        /// </summary>
        public string GaugeModel
        {
            get { return _gaugeModel; }
            set
            {
                if (value == _gaugeModel)
                {
                    return;
                }

                // The killed stand-in may linger unreaped: its pid file goes, so start makes a new one.
                var pidFile = Path.Combine(_runFolder, "gauge.pid");
                using (var gauge = Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())))
                {
                    gauge.Kill();
                }

                File.Delete(pidFile);

                _gaugeModel = value;
                Run("start");
            }
        }

        public string StateFile => Path.Combine(_runFolder, "device-state.json");

        /// <summary>
        /// The bench pressure, in mbar, that the device's channels are exposed to (the gauge
        /// stand-in writes it as it approaches a set-point).
        /// </summary>
        public double Bench
        {
            get { return double.Parse(File.ReadAllText(Path.Combine(_runFolder, "bench")), CultureInfo.InvariantCulture); }
            set { File.WriteAllText(Path.Combine(_runFolder, "bench"), value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// A port set up as PCAT sets up its device port (closed).
        /// </summary>
        public SerialPort CreatePort()
        {
            return new SerialPort(PortName, 38400, Parity.None, 8, StopBits.One)
            {
                NewLine = "\r\n",
                DtrEnable = true,
                Encoding = Encoding.GetEncoding(1252),
                ReadTimeout = 2000,
                WriteTimeout = 1000
            };
        }

        /// <summary>
        /// Back to the stand-in's starting state (it writes its defaults on the next command).
        /// </summary>
        public void Reset()
        {
            File.Delete(StateFile);
            Bench = 0;
        }

        /// <summary>
        /// Changes the stand-in's state, e.g. state["mca"] = false.
        /// </summary>
        public void Change(Action<JObject> change)
        {
            if (!File.Exists(StateFile))
            {
                using (var port = CreatePort())
                {
                    port.Open();
                    port.WriteLine("VERSION");
                    port.ReadLine();
                }
            }

            var state = JObject.Parse(File.ReadAllText(StateFile));
            change(state);
            File.WriteAllText(StateFile, state.ToString());
        }

        public void Dispose()
        {
            Run("stop");
            Directory.Delete(_runFolder, true);
        }

        private void Run(string command)
        {
            var info = new ProcessStartInfo("bash", string.Format("\"{0}\" {1}", _start, command))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            info.EnvironmentVariables["PCAT_RUN_DIR"] = _runFolder;
            info.EnvironmentVariables["PCAT_BENCH_FILE"] = Path.Combine(_runFolder, "bench");
            info.EnvironmentVariables["PCAT_DEVICE_STATE"] = StateFile;
            info.EnvironmentVariables["PCAT_GAUGE_MODEL"] = _gaugeModel;

            using (var process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("stubs/serial/start " + command + " failed");
                }
            }
        }
    }
}
