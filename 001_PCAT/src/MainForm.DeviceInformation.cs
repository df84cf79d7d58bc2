/*
 * Holds the part of the main window that talks to a connected Osprey over its serial port, along
 * with form start-up, shut-down and input checks. Each query closes the shared _serialPort,
 * reopens it on _selectedDevicePort, writes one command, reads the reply and closes the port again
 * in a finally block, so queries never leave the port open between calls.
 * GetConnectedDeviceChannelInformation first gets the channel numbers from a READ reply. It then
 * asks for each channel's calibration info and splits the comma-separated KEY=VALUE reply into a
 * SensorDetail, which it stores, adds to the channel list and logs. Other methods enable MCA and
 * customer buttons, build the port status text, scale the chart and show modal dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using log4net;

using PCAT.Core;
using PCAT.Device;
using PCAT.PressureGauge;
using PCAT.Security;
using PCAT.Settings;
using PCAT.Core.Extensions;
using PCAT.IO;
using PCAT.UI;
using PCAT.Controls;
using System.Windows.Forms.DataVisualization.Charting;

using PCAT.Logging;

namespace PCAT
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Compares the firmware version reported by the connected unit with the latest released version held in the
		/// application settings. The result is written to the screen log and, when the versions differ, a modal message
		/// is shown asking for the firmware to be updated.
		/// </summary>
		/// <param name="firmwareVersion">the version text reported by the unit (string)</param>
		/// <param name="deviceType">the device type, used to choose the Titania 1 or Titania 2 setting (string)</param>
		private void CheckFirmwareVersion(string firmwareVersion, string deviceType)
		{
			// The case-insensitive search means a reply such as "FIRMWARE: 1.23" is handled the
			// same way as "Firmware: 1.23"; a reply without the word is ignored and no message is
			// shown.
			if (!string.IsNullOrEmpty(firmwareVersion) && firmwareVersion.ToLower().Contains("firmware"))
			{
				// Get the index of the firmware string.
				int startIndex = firmwareVersion.ToLower().IndexOf("firmware");

				// Extract the chars after the string "Firmware".
				string firmwareRev = firmwareVersion.Substring(startIndex + 8).Substring(2, 4).Trim();

				string firmwareNumberLocalConfig = string.Empty;

				// Only an exact match with Strings.OspreyPL4 picks the Titania 1 setting; any
				// other device type, including null, uses the Titania 2 setting.
				if (deviceType == Strings.OspreyPL4)
				{
					firmwareNumberLocalConfig = ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania1;
				}
				else
				{
					firmwareNumberLocalConfig = ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania2;
				}

				// The strings are compared exactly, so "1.23" and "1.230", or a config value with
				// extra spaces, count as different versions and trigger the warning.
				if (firmwareRev == firmwareNumberLocalConfig)
				{
					ScreenLogger.WriteLine("Connected unit {0} is using latest released firmware: V{1}", _selectedSerialNumber, firmwareNumberLocalConfig);
				}
				else
				{
					ScreenLogger.WriteLine("Connected unit {0} is using an out of date or unreleased firmware: V{1}", _selectedSerialNumber, firmwareRev);
					ScreenLogger.WriteLine("The latest released version in config file is: V{0}", firmwareNumberLocalConfig);
					string stringToInsertIntoMessage = Environment.NewLine + Environment.NewLine + "The latest released firmware version in config file is:V" + firmwareNumberLocalConfig + Environment.NewLine + "The firmware version in the unit is:V" + firmwareRev;
					string message = "Firmware out of date; update via MSP-Gang programmer!" + stringToInsertIntoMessage;

					MessageBox.Show(message, "Incorrect firmware version found");

				}
			}
		}

		private void GetConnectedDeviceChannelInformation()
		{
			// This call opens and closes the port once. Each GetConnectedSensorInformation call
			// below then reopens it for its own channel, so N channels cost N + 1 round trips.
			var channels = GetAvailableChannelNumbers();

			// The combo is cleared before the query results are known, so a failed query leaves
			// the channel list empty.
			comboLiveOspreyChannels.Items.Clear();

			if (channels.Any())
			{
				foreach (int channel in channels)
				{
					var deviceSensor = GetConnectedSensorInformation(channel);

					// Entries are keyed by the channel number parsed from the reply. That number
					// is only set when the reply's CH matches the requested channel, so a mismatch
					// stores the entry under SensorDetail's default number. A repeated channel
					// overwrites its dictionary entry but still adds a second combo item.
					_connectedDeviceSensorDetails[deviceSensor.ChannelNumber] = deviceSensor;

					// Combo items are added in the order of the channels list, so a combo index
					// matches the position in that list rather than the channel number itself.
					comboLiveOspreyChannels.Items.Add(deviceSensor.Description);

					if (ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint))
					{
						// Threshold handling runs only in factory mode for the machine fingerprint
						// read during the splash screen, only for channel 1, and only when the
						// debug setting asks for it.
						if (channel == 1 && ApplicationSettingsManager.Instance.Debug.CheckSensorThresholds)
						{
							//read threshold values from device
							OspreyCommandHelper.SendCommandToDeviceGetThreshold(_selectedSerialNumber, false, _serialPort);
							OspreyCommandHelper.SendCommandToDeviceGetThreshold(_selectedSerialNumber, true, _serialPort);

							// The schema is indexed by the sensor address parsed from the reply.
							// An address that was missing or failed to parse is left at
							// SensorDetail's default.
							SensorSchema sensorSchema = Program.SensorSchemas[deviceSensor.Address];
							var message = string.Format("Setting alert thresholds to [{0}, {1}] for CH=1"
								, sensorSchema.AlertThresholds.Lower, sensorSchema.AlertThresholds.Upper);

							ScreenLogger.WriteLine(message);
							DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, message);

							// The lower threshold is written before the upper one, both to channel
							// 1, using the schema's alert limits.
							OspreyCommandHelper.SendCommandToDeviceSetThreshold(_selectedSerialNumber, ThresholdType.Lower, 1, sensorSchema.AlertThresholds.Lower, _serialPort);
							OspreyCommandHelper.SendCommandToDeviceSetThreshold(_selectedSerialNumber, ThresholdType.Upper, 1, sensorSchema.AlertThresholds.Upper,
								_serialPort);

							ScreenLogger.WriteLine(Strings.SensorChannelInformationHeading);
							DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.SensorChannelInformationHeading);
						}
					}

					ScreenLogger.WriteLine(deviceSensor.ToString());
					DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, deviceSensor.ToString());
				}

				// Reached only when at least one channel number was parsed, so the count is at
				// least 1 here.
				ScreenLogger.WriteLine("Device is now connected. Found {0} channel(s)", channels.Count);
				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey,
					"Device is now connected. Found {0} channel(s)", channels.Count);
			}
			else
			{
				ScreenLogger.WriteLine("Device not connected or failed to get channel information");
				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Device not connected or failed to get channel information");
			}
		}

		/// <summary>
		/// Each of the three ports is closed and disposed only if it is still open; a port that is
		/// already closed is left undisposed here.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs args)
		{
			if (_threadPort.IsOpen)
			{
				_threadPort.Close();
				_threadPort.Dispose();
			}

			if (_serialPort.IsOpen)
			{
				_serialPort.Close();
				_serialPort.Dispose();
			}

			if (_gaugePort.IsOpen)
			{
				_gaugePort.Close();
				_gaugePort.Dispose();
			}
		}

		private void SerialNoEditBox_TextChanged_1(object sender, EventArgs args)
		{
			try
			{
				// The text is trimmed before the numeric check, but the length check below uses
				// the untrimmed text.
				string numericCheck = _panelSerialNumber.Text.Trim();

				double val;

				// double.TryParse accepts values such as "1.5" or "1e3", so this check rejects
				// letters but not decimals or exponents. Clearing the box raises TextChanged again
				// with empty text, which passes both checks.
				if (numericCheck != "" && !double.TryParse(numericCheck, out val))
				{
					MessageBox.Show("Serial No can only be numeric.");
					_panelSerialNumber.Clear();
				}
				// Allows up to 8 characters; a 9th triggers the message and clears the whole
				// entry.
				if (_panelSerialNumber.Text.Length > 8)
				{
					MessageBox.Show("Serial Number cannot be longer than 8 digits.");
					_panelSerialNumber.Clear();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void textHighPressure_TextChanged(object sender, EventArgs args)
		{
			try
			{
				string numericCheck = _ospreyHighCalPressureTextBox.Text.Trim();
				double val;
				// Same rule as the serial box: empty text is allowed, and anything double.TryParse
				// rejects clears the box.
				if (numericCheck != "" && !double.TryParse(numericCheck, out val))
				{
					MessageBox.Show("High Pressure value can only be numeric.");
					_ospreyHighCalPressureTextBox.Clear();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// This method is called to enable the customer tab controls for use
		/// </summary>
		/// <param name="enable">bolean value of true for enable false for not (bool)</param>
		public void EnableCustomerControls(bool enable)
		{
			// The ten buttons follow the enable flag together, and the connection image shows the
			// same state.
			_ospreyGetBatteryLevelButton.Enabled = enable;
			_ospreyNewBatteryButton.Enabled = enable;
			_ospreyInstantReadButton.Enabled = enable;
			_ospreyPowerDownButton.Enabled = enable;
			_ospreyZeroOffsetButton.Enabled = enable;
			_ospreyCalLowButton.Enabled = enable;
			_ospreyCalHighButton.Enabled = enable;
			_ospreyDownloadDataButton.Enabled = enable;
			_ospreyFactoryModeOnButton.Enabled = enable;
			_ospreyFactoryModeOffButton.Enabled = enable;
			if (enable)
			{
				_ospreyConnectionImage.Image = Images.Connected;
			}
			else
			{
				_ospreyConnectionImage.Image = Images.NotConnected;
			}

			// The upload button depends only on internet access, not on the enable flag, so it can
			// be enabled while the device controls are disabled. The tip label is shown exactly
			// when the button is disabled.
			if (PCAT.Core.Connectivity.InternetAvailable)
			{
				_ospreyUploadToServerButton.Enabled = true;
				labelUploadTipCustPage.Visible = false;
			}
			else
			{
				_ospreyUploadToServerButton.Enabled = false;
				labelUploadTipCustPage.Visible = true;
			}
		}

		private void pCATLogToolStripMenuItem_Click(object sender, EventArgs args)
		{
			try
			{
				using (PCATLogDlg dlg = new PCATLogDlg())
				{
					dlg.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}

		private void McaLogToolStripMenuItem_Click(object sender, EventArgs args)
		{
			// An empty serial number is taken to mean no Osprey is connected, so no file name is
			// built.
			if (!string.IsNullOrEmpty(_selectedSerialNumber))
			{
				// The log path comes from the settings and is combined with the selected serial
				// number, so each Osprey has its own MCA log file.
				var fileName = PCATApplication.CreateMcaLogFilename(ApplicationSettingsManager.Instance.LogFilePath, _selectedSerialNumber);

				if (File.Exists(fileName))
				{
					try
					{
						// The whole file is read into memory before the dialog opens; any read or
						// dialog error is reported with the file name.
						using (var dlg = new PCATLogMCADlg(File.ReadAllText(fileName)))
						{
							dlg.ShowDialog();
						}
					}
					catch (Exception ex)
					{
						MessageBoxes.ErrorBox("Failed to read log file '{0}'.{1}{1}{2}", fileName, Environment.NewLine, ex.Message);
					}
				}
				else
				{
					MessageBoxes.InfoBox("A log file for the selected Osprey ({0}) does not exist.", _selectedSerialNumber);
				}
			}
			else
			{
				MessageBoxes.InfoBox("PCAT is not connected to an Osprey monitor.");
			}
		}
		private void McaSerialNumberTextChanged(object sender, EventArgs args)
		{
			// Runs on every edit, so the buttons turn on only once the text is a full 8-character
			// serial with a configured prefix, and turn off again on the next edit that breaks it.
			if (ConfirmTalonSerial(_mcaSerialNumberTextBox.Text))
			{
				_mcaCalAndTestButton.Enabled = _mcaClearMcaErrorLogButton.Enabled
					= _mcaCustomerCalLowButton.Enabled = _mcaZeroOffsetButton.Enabled = _mcaSensorComboBox.Enabled
					= _mcaOrientationCalButton.Enabled = _mcaSelfTestButton.Enabled = _mcaReadPressureButton.Enabled
					= _mcaCalHighButton.Enabled = _mcaHighCalPressureTextBox.Enabled = _mcaProductionCalLowButton.Enabled
					= true;

				// These two assignments come after the chained one and override it. Test read
				// needs a connected gauge, and cal-and-test also needs a gauge model that supports
				// pressure control.
				_mcaTestReadButton.Enabled = _gaugeConnected;
				_mcaCalAndTestButton.Enabled = _gaugeConnected && _gaugeModel.SupportsPressureControl();
			}
			else
			{
				_mcaCalHighButton.Enabled = _mcaCalAndTestButton.Enabled = _mcaClearMcaErrorLogButton.Enabled
					= _mcaCustomerCalLowButton.Enabled = _mcaZeroOffsetButton.Enabled = _mcaSensorComboBox.Enabled
					= _mcaOrientationCalButton.Enabled = _mcaSelfTestButton.Enabled = _mcaReadPressureButton.Enabled
					= _mcaHighCalPressureTextBox.Enabled = _mcaTestReadButton.Enabled = _mcaProductionCalLowButton.Enabled
					= false;

				// Clearing the high-cal pressure means a value typed for one serial does not carry
				// over to the next.
				_mcaHighCalPressureTextBox.Clear();
			}
		}

		private bool ConfirmTalonSerial(string serialNumber)
		{
			// Length and prefix are both required. For example, an 8-character serial that starts
			// with a configured prefix passes, while a 7-character one with the same prefix fails.
			// An empty prefix list makes every serial fail.
			bool lengthCorrect = serialNumber.Length == 8;
			bool matchesValidPrefix = false;

			foreach (string prefix in ApplicationSettingsManager.Instance.ValidMcaSerialPrefixes)
			{
				// The first matching prefix is enough, so the order of prefixes does not matter.
				if (serialNumber.StartsWith(prefix))
				{
					matchesValidPrefix = true;
					break;
				}
			}

			return lengthCorrect && matchesValidPrefix;
		}

		private void GetModules()
		{
			try
			{
				// On failure the exception is logged and the list stays in the state left by the
				// steps before the failure.
				_gaugeModules.Clear();
				_gaugeModules = PressureGaugeHelper.GetGaugeModules(_gaugePort, _gaugeModel);
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.GaugeErrorReading, ex);
				ScreenLogger.WriteLine(Strings.GeneralReady);
			}
		}

		private void FirstTimeSettingsCheck()
		{
			// The start-up dialog is modal and only shown while the settings report first use.
			if (ApplicationSettingsManager.Instance.FirstUse)
			{
				using (StartUpDlg startupDlg = new StartUpDlg(ApplicationSettingsManager.Instance))
				{
					startupDlg.Focus();
					startupDlg.ShowDialog();
				}
			}
		}

		private void SplashScreen()
		{
			//Splash Screen;

			using (SplashScreen splash = new SplashScreen())
			{
				// The splash stays visible only while the fingerprint is computed. _fingerPrint is
				// later passed to FactoryModeActive, so it must be set before any factory-mode
				// check.
				splash.TopMost = true;
				splash.StartPosition = FormStartPosition.CenterScreen;
				splash.Focus();
				splash.Show();

				_fingerPrint = FingerPrint.Value;

				splash.Close();
			}

			//End Splash Screen
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Loading only fills the status bar with the detected ports; no device is contacted
			// here.
			SetPortInformationStatusText();
		}

		/// <summary>
		/// Displays the wait indicator window with the specified message, on top and at the
		/// center of the screen.
		/// </summary>
		/// <param name="waitForm">the wait indicator window to show</param>
		/// <param name="message">the message to display</param>
		public void WaitDialogShow(WaitIndicator waitForm, string message = "Processing...")
		{
			// TopMost and the centre position are set before Show so the window first appears in
			// place.
			waitForm.TopMost = true;
			waitForm.MessageText = message;
			waitForm.StartPosition = FormStartPosition.CenterScreen;
			waitForm.Show();
			// Refresh forces an immediate repaint so the message is drawn even if the caller then
			// blocks the UI thread with serial I/O.
			waitForm.Refresh();
		}

		/// <summary>
		/// Closes and releases all the resources used by the wait window.
		/// </summary>
		/// <param name="waitIndicator">window stating waiting</param>
		public void WaitDialogClose(WaitIndicator waitIndicator)
		{
			// Passing null is allowed and does nothing.
			if (waitIndicator != null)
			{
				waitIndicator.Close();
				waitIndicator.Dispose();
				// This clears only the local parameter; the caller's own variable still refers to
				// the disposed window.
				waitIndicator = null;
			}
		}

		private void SetPortInformationStatusText()
		{
			// Ports are split by type: VCP ports are listed under OSPREY and hardware ports under
			// PACE. Other types are not counted.
			var portInformation = SerialPortInformation.GetInformation();

			// With two VCP ports named A and B and one hardware port C, the text becomes "Detected
			// Ports [OSPREY: 2, A, B]  [PACE: 1, C]". The double space comes from the "] " plus "
			// [" pieces.
			StringBuilder status = new StringBuilder("Detected Ports [OSPREY: ");
			var vcpPorts = portInformation.Where(x => x.Type == SerialPortType.Vcp);

			// The count comes first; friendly names follow, each with leading and trailing spaces
			// trimmed.
			status.AppendFormat("{0}", vcpPorts.Count());

			foreach (var port in vcpPorts)
			{
				status.AppendFormat(", {0}", port.FriendlyName.Trim());
			}

			status.Append("] ");

			var hwPorts = portInformation.Where(x => x.Type == SerialPortType.Hardware);
			status.AppendFormat(" [PACE: {0}", hwPorts.Count());

			foreach (var port in hwPorts)
			{
				status.AppendFormat(", {0}", port.FriendlyName.Trim());
			}

			status.Append("]");

			this.toolStripStatusLabel1.Text = status.ToString();
		}


		private List<string> GetAvailableDeviceChannels()
		{
			string command = Commands_Osprey.Osprey_Read;
			List<string> result = new List<string>();

			try
			{

				Cursor = Cursors.WaitCursor;

				// Closing first lets the port name be changed, because SerialPort does not allow
				// PortName to be set while the port is open.
				_serialPort.Close();
				_serialPort.PortName = _selectedDevicePort;
				_serialPort.Open();

				_serialPort.WriteLine(command);

				string response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

				// A SENSOR_ERROR anywhere in the reply, in any case, discards the whole reply and
				// returns an empty list.
				if (!response.ToUpper().Contains("SENSOR_ERROR"))
				{
					string[] splitter = response.Split(',');

					foreach (string entry in splitter)
					{
						// Entries are kept in their raw trimmed "CH=n" form;
						// GetAvailableChannelNumbers parses the same kind of reply into numbers
						// instead.
						if (entry.ToUpper().Contains("CH="))
						{
							result.Add(entry.Trim());
						}
					}
				}
				else
				{
					_logger.ErrorFormat("Response to READ command contains errors: {0}", response.Trim());
					ScreenLogger.WriteLine("Response to READ command contains errors");
				}
			}
			catch (Exception ex)
			{
				ScreenLogger.WriteLine(Strings.OperationFailedFormat, ex.Message);
				_logger.Error("Failed to get channel information", ex);
			}
			finally
			{
				_serialPort.Close();
				Cursor = Cursors.Default;
			}

			// An empty list is returned on any failure, so callers cannot tell a device error from
			// a device with no channels.
			return result;
		}


		private List<int> GetAvailableChannelNumbers()
		{

			List<int> availableChannelNumber = new List<int>();

			try
			{

				Cursor = Cursors.WaitCursor;

				_serialPort.Close();
				_serialPort.PortName = _selectedDevicePort;
				_serialPort.Open();
				// DTR is raised after the port opens and before the READ command is written.
				_serialPort.DtrEnable = true;

				_serialPort.WriteLine(Commands_Osprey.Osprey_Read);

				string response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

				if (!response.ToUpper().Contains("SENSOR_ERROR"))
				{
					string[] splitter = response.Split(',');

					foreach (string entry in splitter)
					{
						if (entry.ToUpper().Contains("CH="))
						{
							// The search above ignores case, but this replacement does not, so an
							// entry like "ch=2" keeps its prefix, fails to parse and is only
							// logged. Surrounding spaces and line ends are accepted by
							// int.TryParse. For example, "CH=1,CH=2\r\n" gives [1, 2].
							string strChannelNumber = entry.Replace("CH=", string.Empty);

							int ChannelNumber = 0;
							if (int.TryParse(strChannelNumber, out ChannelNumber))
							{
								availableChannelNumber.Add(ChannelNumber);
							}
							else
							{
								_logger.ErrorFormat("Failed to extract channel number from: {0}", entry);
							}
						}
					}
				}
				else
				{
					_logger.ErrorFormat("Response to READ command contains errors: {0}", response.Trim());
					ScreenLogger.WriteLine("Response to READ command contains errors");
				}
			}
			catch (Exception ex)
			{
				ScreenLogger.WriteLine(Strings.OperationFailedFormat, ex.Message);
				_logger.Error("Failed to get channel information", ex);
			}
			finally
			{
				_serialPort.Close();
				Cursor = Cursors.Default;
			}

			return availableChannelNumber;
		}


		/// <summary>
		/// Requests the calibration details of the given channel from the connected Osprey and returns the sensor address
		/// and raw counts, together with the channel name of the matching sensor when one is known.
		/// The serial port is closed again before the method returns.
		/// </summary>
		/// <param name="channel">channel text, for example "CH=1" (string)</param>
		/// <param name="summary">when true only the channel name of the matching sensor is returned (bool)</param>
		/// <returns>the sensor details of the channel, string</returns>
		private string GetLiveSensorChannelsDetails(string channel, bool summary)
		{
			string retValue = string.Empty;
			// The "CH=" prefix is removed, so "CH=1" adds the suffix "1" to the cal-info command.
			string getCmdSensorCalDetails = Commands_Osprey.Osprey_Cal_Info + channel.Replace("CH=", "");
			string channelName = null;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				_serialPort.Close();
				_serialPort.PortName = _selectedDevicePort;
				_serialPort.Open();
				_serialPort.DtrEnable = true;

				string response = string.Empty;

				_serialPort.WriteLine(getCmdSensorCalDetails);
				response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

				// This check is case-sensitive, unlike the other replies in this class, which are
				// upper-cased first.
				if (response.Contains("SENSOR_ERROR"))
				{
					_logger.Error("Cannot recieve sensor address");
				}
				else
				{
					string[] splitter = response.Split(',');

					foreach (string entry in splitter)
					{
						if (entry.ToUpper().Contains("ADDRESS="))
						{
							short hexValue = 0;
							retValue += entry + " ";
							var addVal = entry.ToUpper().Replace("ADDRESS=", "").Trim();
							// A failed parse becomes -1, so no hex part is added. For "ADDRESS=40"
							// this adds "(0x28)". Because "X2" sets only a minimum width, larger
							// addresses get more digits.
							hexValue = Int16.TryParse(addVal, out hexValue) ? hexValue : (short)-1;
							if (hexValue != -1)
							{
								retValue += "(0x" + hexValue.ToString("X2") + ") ";
							}

							// The sensor is looked up by the address text as received, upper-cased
							// and trimmed, not by the parsed number. If several entries share that
							// address, the first one wins.
							channelName = Globals.sensors.Sensors.Where(z => z.Address == addVal).Select(x => x.ChannelName).FirstOrDefault();
						}

						if (entry.ToUpper().Contains("RAW_COUNTS="))
						{
							retValue += entry.Replace("\r\n", "").Trim();
						}
					}

					// In summary mode the text becomes just the channel name. When no name is
					// known, summary mode still returns the full address and counts text.
					if (channelName != null)
					{
						if (!summary)
						{
							retValue += " [" + channelName + "]";
						}
						else
						{
							retValue = channelName;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorFormat("Cannot communicate with the port: {0}", ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				_serialPort.Close();
			}

			// On a SENSOR_ERROR reply or a port failure the result is an empty string.
			return retValue;
		}

		private SensorDetail GetConnectedSensorInformation(int channelNumber)
		{
			SensorDetail result = new SensorDetail();

			// The channel number is placed into a format string here, while
			// GetLiveSensorChannelsDetails builds its command by concatenation.
			string commandToSend = string.Format(Commands_Osprey.CalInfoFormat, channelNumber);

			try
			{
				_serialPort.Close();
				_serialPort.PortName = _selectedDevicePort;
				_serialPort.Open();

				_serialPort.WriteLine(commandToSend);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, commandToSend);

				string response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());

				if (!response.ToUpper().Contains("SENSOR_ERROR"))
				{
					// Only comma-separated pieces that contain '=' are parsed; the outer Trim
					// removes the reply's line end before splitting.
					var parameters = response.Trim().Split(',').Where(x => x.Contains('='));

					foreach (string parameter in parameters)
					{
						// Keys and values are upper-cased, so matching ignores case. Because each
						// branch tests Contains, the first key in this chain that appears in a
						// piece decides which branch handles it.
						var item = parameter.ToUpper();

						string itemValue = string.Empty;

						if (item.Contains("CH="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("CH=", string.Empty), out outValue))
							{
								// A CH value different from the requested channel is logged and
								// leaves ChannelNumber at its default. A caller that keys on
								// ChannelNumber then sees the default instead.
								if (outValue == channelNumber)
								{
									result.ChannelNumber = outValue;
								}
								else
								{
									_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "CH");
								}
							}
						}
						else if (item.Contains("CAL_STATUS="))
						{
							// Only the four known statuses are mapped; any other text sets Unknown
							// and is logged.
							switch (item.Replace("CAL_STATUS=", string.Empty))
							{
								case "CALIBRATED":
									result.CalbrationStatus = CalbrationStatus.Calibrated;
									break;
								case "NO_CAL":
									result.CalbrationStatus = CalbrationStatus.NotCalibrated;
									break;
								case "LOW_ONLY":
									result.CalbrationStatus = CalbrationStatus.LowOnly;
									break;
								case "HIGH_ONLY":
									result.CalbrationStatus = CalbrationStatus.HighOnly;
									break;
								default:
									result.CalbrationStatus = CalbrationStatus.Unknown;
									_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "CAL_STATUS");
									break;
							}
						}
						else if (item.Contains("TIMESTAMP="))
						{
							uint outValue = 0;
							// The timestamp must fit an unsigned 32-bit integer. A negative or
							// non-numeric value is logged, and Timestamp keeps its default.
							if (uint.TryParse(item.Replace("TIMESTAMP=", string.Empty), out outValue))
							{
								result.Timestamp = outValue.ToDateTime();
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "TIMESTAMP");
							}
						}
						else if (item.Contains("COUNTS_PER_MBAR="))
						{
							double outValue = 0;
							if (double.TryParse(item.Replace("COUNTS_PER_MBAR=", string.Empty), out outValue))
							{
								result.CountsPerMillibar = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "COUNTS_PER_MBAR");
							}
						}
						else if (item.Contains("HIGH_CAL_READ="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("HIGH_CAL_READ=", string.Empty), out outValue))
							{
								result.HighCalRead = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "HIGH_CAL_READ");
							}
						}
						else if (item.Contains("HIGH_PRESSURE="))
						{
							double outValue = 0;
							if (double.TryParse(item.Replace("HIGH_PRESSURE=", string.Empty), out outValue))
							{
								result.HighPressure = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "HIGH_PRESSURE");
							}
						}
						else if (item.Contains("LOW_CAL_READ="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("LOW_CAL_READ=", string.Empty), out outValue))
							{
								result.LowCalRead = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "LOW_CAL_READ");
							}
						}
						else if (item.Contains("LOW_PRESSURE="))
						{
							double outValue = 0;
							if (double.TryParse(item.Replace("LOW_PRESSURE=", string.Empty), out outValue))
							{
								result.LowPressure = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "LOW_PRESSURE");
							}
						}
						else if (item.Contains("TARE_OFFSET="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("TARE_OFFSET=", string.Empty), out outValue))
							{
								result.TareOffset = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "TARE_OFFSET");
							}
						}
						else if (item.Contains("ADDRESS="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("ADDRESS=", string.Empty), out outValue))
							{
								result.Address = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "ADDRESS");
							}
						}
						else if (item.Contains("RAW_COUNTS="))
						{
							int outValue = 0;
							if (int.TryParse(item.Replace("RAW_COUNTS=", string.Empty), out outValue))
							{
								result.RawCounts = outValue;
							}
							else
							{
								_logger.ErrorFormat(Strings.SensorResponseParameterErrorFormat, "RAW_COUNTS");
							}
						}
					}

					// FirstOrDefault returns null when no schema sensor has this address. Reading
					// Name then throws, and the catch below sets the description to Unknown.
					try
					{
						result.Description = Program.SensorSchemas.Sensors.Where(x => x.Address == result.Address).FirstOrDefault().Name;
					}
					catch (Exception ex)
					{
						_logger.Error("Failed to get sensor description from schema sensors", ex);
						result.Description = Strings.GeneralUnknown;
					}
				}
				else
				{
					string message = string.Format("Failed to get sensor information for channel={0}. Response={1}", channelNumber, response);

					_logger.Error(message);
					DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, message);
					ScreenLogger.WriteLine(message);
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorFormat("Cannot communicate with the port: {0}", ex.Message);
			}
			finally
			{
				_serialPort.Close();
			}

			// Fields missing from the reply keep their defaults; after a port failure the whole
			// SensorDetail is default.
			return result;
		}

		private void timerReadFromOsprey_Tick(object sender, EventArgs e)
		{
		}

		private void tabCalPage_Enter(object sender, EventArgs e)
		{
		}

		private void tabCalPage_Leave(object sender, EventArgs e)
		{
		}

		private void btnCalInfo_Click(object sender, EventArgs e)
		{

		}

		private void SetCalImageStatus(bool? calibrated, int channel)
		{
		}

		private void btnExportData_Click(object sender, EventArgs e)
		{

		}

		private void btnGotoPressure_Click(object sender, EventArgs e)
		{
		}

		private void buttonTest_Click(object sender, EventArgs e)
		{
		}

		private void SetGraphBounds()
		{
			chart1.ChartAreas[0].AxisY.Title = "Pressure (mbar)";
			chart1.ChartAreas[0].AxisX.Title = "Measurement Steps";

			// The Y range comes straight from the minimum and maximum controls; ChartScalingBounds
			// may widen it later.
			chart1.ChartAreas[0].AxisY.Minimum = Convert.ToDouble(numericOspreyMinmum.Value);
			chart1.ChartAreas[0].AxisY.Maximum = Convert.ToDouble(numericOspreyMaximum.Value);

			chart1.ChartAreas[0].AxisX.Minimum = 0;
			// The X axis is zero-based, so 10 steps give an axis from 0 to 9.
			chart1.ChartAreas[0].AxisX.Maximum = Convert.ToDouble(numericSteps.Value) - 1;
		}

		/// <summary>
		/// Nothing happens unless both readings are present. The minimum is only lowered at
		/// position 0. For example, with a minimum of 900 and a first reading of 850, the axis
		/// minimum becomes 850.
		/// </summary>
		private void ChartScalingBounds(int place, decimal? actualOspreyReading, decimal? actualPaceReading)
		{
			//ensure value is visible within data chart by setting upper and lower bounds
			if (place == 0 && actualOspreyReading != null && actualPaceReading != null)
			{
				if (actualOspreyReading < numericOspreyMinmum.Value)
				{
					chart1.ChartAreas[0].AxisY.Minimum = Convert.ToDouble(actualOspreyReading.Value);
					// After lowering the minimum the method returns, so that call never checks the
					// maximum.
					return;
				}
			}

			if (actualOspreyReading != null && actualPaceReading != null)
			{
				// The maximum is raised at any position whenever the Osprey reading is above the
				// maximum control.
				if (actualOspreyReading > numericOspreyMaximum.Value)
				{
					chart1.ChartAreas[0].AxisY.Maximum = Convert.ToDouble(actualOspreyReading.Value);
				}
			}
		}

		private void buttonClearData_Click(object sender, EventArgs e)
		{
			dataGridView1.Rows.Clear();
			dataGridView1.Refresh();
			// A new empty list replaces the calibration results, so any code still holding the old
			// list keeps its contents.
			_sensCal = new List<SensorCalibrationObj>();

			chart1.Series.Clear();
			// Only the Y maximum is reset here; a minimum lowered by ChartScalingBounds stays
			// until UpdateGraphData changes it.
			chart1.ChartAreas[0].AxisY.Maximum = Convert.ToDouble(numericOspreyMaximum.Value);
			OspreyCommandHelper.UpdateGraphData(comboLiveOspreyChannels, numericOspreyMaximum, numericOspreyMinmum,
				numericTolerance, numericSteps, chart1);
			chart1.Update();
		}


	}
}
