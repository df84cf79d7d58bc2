using System;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using log4net;
using PCAT.Core;

namespace PCAT
{
    /// <summary>
    /// Request/response routines for the device on its serial port. The routines that send a
    /// command open the port when it is closed and then close it again; a port that was open is
    /// left open.
    /// </summary>
    public static class OspreyCommandHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Alert thresholds have no resource command: "THRESHOLD_LOWER?" reads channel 1's,
        /// "THRESHOLD_LOWER,CH=1,MBAR=-50.000" sets one (UPPER likewise); the reply carries
        /// THRESHOLD_LOWER=value.
        /// </summary>
        private const string THRESHOLD_KEY_FORMAT = "THRESHOLD_{0}";
        private const string GET_THRESHOLD_FORMAT = "THRESHOLD_{0}?";
        private const string SET_THRESHOLD_FORMAT = "THRESHOLD_{0},CH={1},MBAR={2:F3}";

        private const int RESPONSE_TIMEOUT = 1000;
        private const int CAL_INFO_TIMEOUT = 4000;

        #region Commands
        /// <summary>
        /// Reads what the device sends on an open port until a line is complete or the time is up.
        /// </summary>
        /// <param name="port">an open port</param>
        /// <param name="timeoutMs">how long to wait, in ms</param>
        /// <returns>the text read, line end included; empty if nothing came in time</returns>
        public static string ReadResponse(SerialPort port, int timeoutMs)
        {
            var response = new StringBuilder();
            var stopwatch = Stopwatch.StartNew();

            while (stopwatch.ElapsedMilliseconds < timeoutMs)
            {
                if (port.BytesToRead > 0)
                {
                    response.Append(port.ReadExisting());
                    if (response.ToString().EndsWith(port.NewLine))
                    {
                        break;
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }
            }

            return response.ToString();
        }

        /// <summary>
        /// Sends a command and reads the reply, opening the port for the exchange if it is closed.
        /// </summary>
        internal static OspreyResponse SendCommand(SerialPort port, string command, int timeoutMs)
        {
            bool opened = !port.IsOpen;
            if (opened)
            {
                port.Open();
            }

            try
            {
                port.WriteLine(command);
                string response = ReadResponse(port, timeoutMs);
                _logger.DebugFormat("Sent {0}, received {1}", command, response.Trim());
                return new OspreyResponse(response);
            }
            finally
            {
                if (opened)
                {
                    port.Close();
                }
            }
        }

        /// <summary>
        /// Whether the device reports FACTORY_MODE=ON.
        /// </summary>
        public static bool IsInFactoryMode(SerialPort port)
        {
            var response = SendCommand(port, Commands_Osprey.QueryFactoryMode, RESPONSE_TIMEOUT);

            return response.ContainsParameter("FACTORY_MODE", true)
                && string.Compare(response["FACTORY_MODE"], "ON", true) == 0;
        }

        /// <summary>
        /// The device's locale (its COUNTRY), or empty if it does not give one.
        /// </summary>
        public static string GetLocale(SerialPort port, string serialNumber)
        {
            var response = SendCommand(port, Commands_Osprey.Osprey_Get_Country, RESPONSE_TIMEOUT);
            _logger.InfoFormat("Locale of unit {0}: {1}", serialNumber, response.Response.Trim());

            return response.ContainsParameter("COUNTRY", true) ? response["COUNTRY"] : string.Empty;
        }

        /// <summary>
        /// Reads a channel's calibration info.
        /// </summary>
        /// <param name="calInfo">the items of the reply ("CSS", command id, device id, route code, CH=n, ...)</param>
        /// <returns>true if calibrated, false if not (fully), null if the state is unknown</returns>
        public static bool? ReadOspreyCalInfo(SerialPort port, int channel, out string[] calInfo)
        {
            var response = SendCommand(port, string.Format(Commands_Osprey.CalInfoFormat, channel), CAL_INFO_TIMEOUT);
            calInfo = response.Response.Trim().Split(',');

            if (!response.ContainsParameter("CAL_STATUS", true))
            {
                return null;
            }

            switch (response["CAL_STATUS"].ToUpper())
            {
                case "CALIBRATED":
                    return true;
                case "NO_CAL":
                case "LOW_ONLY":
                case "HIGH_ONLY":
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads channel 1's lower or upper alert threshold and logs it.
        /// </summary>
        /// <returns>the threshold, or null if the device does not give it</returns>
        public static double? SendCommandToDeviceGetThreshold(string serialNumber, bool upper, SerialPort port)
        {
            ThresholdType type = upper ? ThresholdType.Upper : ThresholdType.Lower;
            var response = SendCommand(port, string.Format(GET_THRESHOLD_FORMAT, type.ToString().ToUpper()), RESPONSE_TIMEOUT);

            double? threshold = GetThreshold(response, type);
            _logger.InfoFormat("{0} alert threshold of unit {1}: {2}", type, serialNumber, threshold?.ToString() ?? response.Response.Trim());

            return threshold;
        }

        /// <summary>
        /// Sets a channel's lower or upper alert threshold, in mbar.
        /// </summary>
        /// <returns>true if the device reports the value set</returns>
        public static bool SendCommandToDeviceSetThreshold(string serialNumber, ThresholdType type, int channel, double value, SerialPort port)
        {
            string command = string.Format(CultureInfo.InvariantCulture, SET_THRESHOLD_FORMAT, type.ToString().ToUpper(), channel, value);
            var response = SendCommand(port, command, RESPONSE_TIMEOUT);

            // The device keeps three decimals.
            double? threshold = GetThreshold(response, type);
            bool set = threshold.HasValue && Math.Abs(threshold.Value - value) < 0.0005;

            if (set)
            {
                _logger.InfoFormat("{0} alert threshold of unit {1} CH={2} set to {3}", type, serialNumber, channel, value);
            }
            else
            {
                _logger.ErrorFormat("Failed to set {0} alert threshold of unit {1} CH={2}: {3}", type, serialNumber, channel, response.Response.Trim());
            }

            return set;
        }

        private static double? GetThreshold(OspreyResponse response, ThresholdType type)
        {
            string key = string.Format(THRESHOLD_KEY_FORMAT, type.ToString().ToUpper());
            double value;

            if (response.ContainsParameter(key, true) && double.TryParse(response[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return null;
        }
        #endregion

        #region Calibration chart
        /// <summary>
        /// Starts the chart afresh for the selected channel.
        /// </summary>
        public static void UpdateGraphDataPreReq(ComboBox channels, NumericUpDown max, NumericUpDown min, NumericUpDown tolerance, NumericUpDown steps, Chart chart)
        {
            chart.Series.Clear();
            UpdateGraphData(channels, max, min, tolerance, steps, chart);
        }

        /// <summary>
        /// Adds the expected readings ("data": steps points from min to max) and the tolerance
        /// band either side of them.
        /// </summary>
        public static void UpdateGraphData(ComboBox channels, NumericUpDown max, NumericUpDown min, NumericUpDown tolerance, NumericUpDown steps, Chart chart)
        {
            Series expected = chart.Series.Add("data");
            Series upper = chart.Series.Add("upper");
            Series lower = chart.Series.Add("lower");

            foreach (var point in StepValues(max.Value, min.Value, steps.Value).Select((value, index) => new { value, index }))
            {
                expected.Points.AddXY(point.index, (double)point.value);
                upper.Points.AddXY(point.index, (double)(point.value + tolerance.Value));
                lower.Points.AddXY(point.index, (double)(point.value - tolerance.Value));
            }
        }

        /// <summary>
        /// Fills the target-pressure list with the step values from min to max.
        /// </summary>
        public static void UpdatePacePressureDropdown(ComboBox target, decimal max, decimal min, decimal steps)
        {
            target.Items.Clear();

            foreach (decimal value in StepValues(max, min, steps))
            {
                target.Items.Add(value);
            }
        }

        /// <summary>
        /// steps values evenly spread from min to max (just min for fewer than two steps).
        /// </summary>
        private static decimal[] StepValues(decimal max, decimal min, decimal steps)
        {
            int count = (int)steps;
            if (count < 2)
            {
                return new[] { min };
            }

            return Enumerable.Range(0, count).Select(i => min + (max - min) * i / (count - 1)).ToArray();
        }
        #endregion
    }
}
