/*
 * Sets up the main window at startup and handles the MCA and unit tab buttons that talk to a
 * device over serial ports. The constructor checks settings and loads the test commands, ending
 * the process if they fail to load, then wires logging, port defaults, images, tooltips and input
 * rules. The handlers then reuse the shared serial ports, the selected port and serial number, and
 * _testCommands. Several handlers disable the test controls with SetTestControlStates(true) and
 * restore them with SetTestControlStates() afterwards. Ports opened by a handler are closed in its
 * finally block, so the next handler can reopen them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using log4net;

using PCAT.Logging;
using PCAT.Device;
using PCAT.Commands;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.IO;
using PCAT.PressureGauge;
using PCAT.Settings;
using PCAT.UI;

namespace PCAT
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Maps test names to timeout values: the empty key holds the default of 1000, both
		/// calibration steps 4000, MEMS_TEST 15000, and the APN and server entries 2000.
		/// </summary>
		private readonly Dictionary<string, int> _timeoutMap = new Dictionary<string, int>
		{
			{ string.Empty, 1000 },
			{ "CAL_LOW", 4000 },
			{ "CAL_HIGH", 4000 },
			{ "MEMS_TEST", 15000 },
			{ "APN1", 2000 },
			{ "APN2", 2000 },
			{ "SERVER1", 2000 },
			{ "SERVER2", 2000 }
		};

		/// <summary>
		/// Passed to FactoryModeActive to pick the window title and the no-internet message, and
		/// printed to the screen log when ShowFingerPrint is set.
		/// </summary>
		private string _fingerPrint = string.Empty;
		private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private AdvancedTabSerialThread _advancedTabSerialThread = new AdvancedTabSerialThread();
		private Dictionary<int, SensorDetail> _connectedDeviceSensorDetails = new Dictionary<int, SensorDetail>();
		private IList<GaugeModule> _gaugeModules = new List<GaugeModule>();
		/// <summary>
		/// ShowAlways lets tooltips appear even when the form is not the active window.
		/// </summary>
		private ToolTip _toolTip = new ToolTip { ShowAlways = true };
		/// <summary>
		/// Written to the device log for each unit command and handed to the full self-test thread.
		/// </summary>
		private string _selectedSerialNumber = string.Empty;
		private string _enteredTalonSerialNumber = string.Empty;
		/// <summary>
		/// Port name used by the MCA clear, unit off and full self-test handlers.
		/// </summary>
		private string _selectedDevicePort = string.Empty;
		private string _connectedDeviceType = string.Empty;
		private object _focusedControlLocker = new object();
		private object _selectedSerialNumberLocker = new object();

		public MainForm()
		{
			_logger.InfoFormat("PCAT Startup - PCAT V{0}", Program.GetApplicationVersionString());
			// Must run before any control is touched, because it creates every control used below.
			InitializeComponent();

			// Center
			CenterToScreen();

			//Show splash screen
			SplashScreen();

			FirstTimeSettingsCheck();

			InitialiseComPorts();

			// Load command strings file
			if ((_testCommands = TestCommands.Load()) == null)
			{
				MessageBoxes.ErrorBox("Failed to load test commands file.\n\nPlease contact Valvitix support for assistance.");
				Environment.Exit(-1);
			}
			else
			{
				_logger.Info(@"Test commands loaded");
			}
			// Setup screen logger

			ScreenLogger.SetScreenTarget(_consoleTextBox);

			DumpSystemInformation();

			if (ApplicationSettingsManager.Instance.Debug.ShowFingerPrint)
			{
				ScreenLogger.WriteLine("Finger print: {0}", _fingerPrint);
			}

			// Port defaults
			_gaugePort.BaudRate = ApplicationSettingsManager.Instance.PressureGaugeBaudRate;

			// Set window title
			Text = ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint) ? "PCAT (Factory Mode)" : "PCAT";

			InitialisePCATControls();

			InitialiseTabs();

			_ospreyConnectionImage.Image = Images.NotConnected;
			_gaugeConnectionImage.Image = Images.NotConnected;

			// Every test indicator starts as failed and only switches to passed after a successful
			// run.
			_panelFullTestResultImage.Image = Images.TestFailed;
			_unitSelfTestImage.Image = Images.TestFailed;
			_unitTestReadImage.Image = Images.TestFailed;
			_unitOrientationCalImage.Image = Images.TestFailed;
			_unitTestOrientationImage.Image = Images.TestFailed;

			// Get firmware version from Pressure Trac
			if (Connectivity.InternetAvailable)
			{
				GetFirmwareVersionFromPressureTrac();
			}
			else
			{
				// The factory and customer builds show different no-internet messages, chosen by
				// the same fingerprint check as the title.
				string message = ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint) ? Strings.FactoryNoInternetConnection : Strings.CustomerNoInternetConnection;

				_logger.Info(message);
				ScreenLogger.WriteLine(message);
			}

			// Hookup comports click events
			_ospreyComPort.Click += OnOspreyComPortClicked;

			_ospreyConnectionImage.Image = Images.NotConnected;

			InitialiseToolTips();

			// Setting Handled suppresses the key. Control keys such as backspace always pass. With
			// 8 digits already present, Length + 1 = 9 > 8, so a ninth digit is rejected while
			// backspace still works.
			_mcaSerialNumberTextBox.KeyPress += (o, a) =>
			{
				// handles the serial number to only allow digits and the backspace key to be pressed, limited to 8 characters
				base.OnKeyPress(a);
				if (!char.IsControl(a.KeyChar) && !char.IsDigit(a.KeyChar))
				{
					a.Handled = true;
				}
				if ((o as TextBox).Text.Length + 1 > 8 && !char.IsControl(a.KeyChar))
				{
					a.Handled = true;
				}
			};
		}

		#region MCA'S

		/// <summary>
		/// Sends the clear-errors command on _threadPort and reads lines until the accumulated
		/// reply contains "FD9". Because the number of records is unknown, reading only stops on
		/// that marker or on a read timeout. The screen and device logs show the command's
		/// SendingText, while CommandText is what goes on the wire.
		/// </summary>
		private void _mcaClearMCAErrorLogButtonClicked(object sender, EventArgs args)
		{
			// get command
			var command = Common_GetTestCommand("mca_clear_errors");

			string cmd = command.SendingText;
			DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);
			DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, cmd);
			ScreenLogger.NewLine();
			ScreenLogger.WriteLine(cmd);

			try
			{
				SetTestControlStates(true);
				// Closing first allows the port name to be changed even if an earlier handler left
				// the port open.
				_threadPort.Close();
				_threadPort.PortName = _selectedDevicePort;
				_threadPort.Open();

				// Invoke runs UpdateProgress on the UI thread.
				Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
				string received = string.Empty, response = string.Empty;


				string msgToSend = command.CommandText;
				_threadPort.WriteLine(msgToSend);
				DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.GeneralOutgoingMessageFormat, msgToSend);
				ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, msgToSend);


				Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

				// Wait for end of log - we don't know how many records
				do
				{
					try
					{
						// A read timeout propagates to the outer catch, which ends the loop, logs
						// the error and still runs the finally block.
						received = _threadPort.ReadLine();
					}
					catch (TimeoutException)
					{
						throw;
					}

					// Received text is concatenated without separators, so the marker is searched
					// across everything read so far.
					response = response + received;

					if (!string.IsNullOrEmpty(received))
					{
						// screen logger only logs non-empty lines
						foreach (var line in received.Split(Constants.NEW_LINE_SPLIT_CHARACTERS))
						{
							if (!string.IsNullOrEmpty(line))
							{
								DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.GeneralIncomingMessageFormat, line.Trim());
								ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, line.Trim());
							}
						}
						Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
					}
				}
				while (response.Contains("FD9") == false);

				ScreenLogger.WriteLine(Strings.MCAErrorLogCleared);
				DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.MCAErrorLogCleared);
			}
			catch (Exception ex)
			{
				ScreenLogger.WriteLine("Error: {0}", ex.Message);
				_logger.Error(ex.Message);
			}
			finally
			{
				_threadPort.Close();
				Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
				SetTestControlStates();
				DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);
				ScreenLogger.WriteLine(Strings.GeneralReady);
			}
		}

		#endregion

		#region Unit's

		private void Unit_OnTestOrientationClicked(object sender, EventArgs args)
		{
			// The indicator is reset before the run so that a pass from an earlier run cannot
			// remain visible.
			_unitTestOrientationImage.Image = Images.TestFailed;
			SetTestControlStates(true);
			var inProgress = new WaitIndicator();
			WaitDialogShow(inProgress, "Orientation Test");
			_unitTestOrientationImage.Image = TestOrientation(DeviceType.Osprey) ? Images.TestPassed : Images.TestFailed;
			WaitDialogClose(inProgress);
			SetTestControlStates();
		}

		private void Unit_OrientationCalButtonClicked(object sender, EventArgs args)
		{
			_unitOrientationCalImage.Image = Images.TestFailed;
			SetTestControlStates(true);
			var inProgress = new WaitIndicator();
			WaitDialogShow(inProgress, "Orientation Test");
			// Same flow as the orientation test, but runs OrientationCal and updates the
			// calibration indicator.
			_unitOrientationCalImage.Image = OrientationCal(DeviceType.Osprey, 1) ? Images.TestPassed : Images.TestFailed;
			WaitDialogClose(inProgress);
			SetTestControlStates();
		}

		private void Unit_FullSelfTestClick(object sender, EventArgs args)
		{
			try
			{
				// The test runs on a foreground thread, so the process stays alive until it
				// finishes. It receives the current serial number, port and indicator as one
				// object. The catch below covers only starting the thread, not failures inside
				// FullSelfTestThreadProc.
				new Thread(FullSelfTestThreadProc) { IsBackground = false, Name = "UnitFullSelftTestThread" }.Start(
					new ThreadOperationWithPictureBoxControl
					{
						DeviceSerial = _selectedSerialNumber,
						PortName = _selectedDevicePort,
						PictureBox = _unitSelfTestImage,
						TestType = TestType.Unit
					}
				);
			}
			catch (Exception ex)
			{
				ScreenLogger.WriteLine(ex.Message);
				_logger.Error($"Error encountered while running full selftest", ex);
			}
		}

		private void Unit_TestReadButtonClick(object sender, EventArgs args)
		{
			_unitTestReadImage.Image = Images.TestFailed;
			SetTestControlStates(true);

			try
			{
				_unitTestReadImage.Image = Common_TestRead(1) ? Images.TestPassed : Images.TestFailed;
			}
			catch (Exception ex)
			{
				_logger.Error("Failed to read pressure from device", ex);
				ScreenLogger.WriteLine("Failed to read pressure from device: {0}", ex.Message);
			}
			finally
			{
				// Both the device and gauge ports are closed whether or not the read opened them,
				// so neither is left held after a failure.
				_serialPort.Close();
				_gaugePort.Close();
				SetTestControlStates();
			}
		}

		private void Common_FactoryModeOnClicked(object sender, EventArgs args)
		{
			DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.UnitSendingFactoryModeOn);
			ScreenLogger.NewLine();
			ScreenLogger.WriteLine(Strings.UnitSendingFactoryModeOn);

			// Matching is case-insensitive. No match gives null and ends the handler below; more
			// than one match makes SingleOrDefault throw.
			var command = _testCommands.Unit.Where(x => x.Name.ToLower() == "factory_mode_on").SingleOrDefault();

			if (command == null)
			{
				var message = "Could not find factory_mode_on command in TestCommands file";
				ScreenLogger.WriteLine(message);
				_logger.Error(message);
				return;
			}

			try
			{
				_serialPort.Close();
				// This handler takes the port from the COM port control's text, while unit off
				// uses _selectedDevicePort.
				_serialPort.PortName = _ospreyComPort.Text;
				_serialPort.Open();
				_serialPort.WriteLine(command.CommandText);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command.CommandText);
				ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command.CommandText);

				var response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
				ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

				// A reply containing "power down in" means the unit is switching off, so the form
				// is moved to its disconnected state.
				if (response.ToLower().Contains("power down in"))
				{
					DeviceDisconnected();
					ScreenLogger.WriteLine(Strings.GeneralTurningOff);
				}
				else
				{
					ScreenLogger.WriteLine(Strings.GeneralReady);
				}
			}
			catch (Exception ex)
			{
				_logger.Error($"Failed to set factory mode ON", ex);
				ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
			}
			finally
			{
				_serialPort.Close();
			}
		}

		private void Unit_UnitOffButtonClicked(object sender, EventArgs args)
		{
			try
			{
				// The wait cursor is restored in the finally block even if the port fails to open.
				Cursor = Cursors.WaitCursor;

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.UnitSendingUnitOff);
				ScreenLogger.NewLine();
				ScreenLogger.WriteLine(Strings.UnitSendingUnitOff);

				_serialPort.Close();
				_serialPort.PortName = _selectedDevicePort;
				_serialPort.Open();

				var cmd = Commands_Osprey.Osprey_Power_Down;
				_serialPort.WriteLine(cmd);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, cmd);
				ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);

				var response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

				DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
				ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

				// The reply is upper-cased, so the check ignores case, as in the factory mode
				// handler.
				if (response.ToUpper().Contains("POWER DOWN IN"))
				{
					DeviceDisconnected();
					ScreenLogger.WriteLine(Strings.GeneralTurningOff);
				}
				else
				{
					ScreenLogger.WriteLine(Strings.GeneralReady);
				}
			}
			catch (Exception ex)
			{
				_logger.Error($"Failed to send unit off command to device", ex);
				ScreenLogger.WriteLine("Failed to send unit off command to device: {0}", ex.Message);
				ScreenLogger.WriteLine(Strings.GeneralReady);
			}
			finally
			{
				_serialPort.Close();
				Cursor = Cursors.Default;
			}
		}

		private void Unit_ReadSensorConfigButtonClicked(object sender, EventArgs args)
		{
			try
			{
				// The list and the set button are cleared first, so stale candidates cannot be
				// applied if the read fails.
				_unitSensorList.Items.Clear();
				_unitSensorList.Text = string.Empty;
				_unitSensorSetButton.Enabled = false;

				// The result is kept in _currentSensor for the set handler.
				_currentSensor = Osprey.GetSensorCurrentConfiguration(_serialPort);

				// An address of 0 is treated as a failed read.
				if (_currentSensor.Address != 0x00)
				{
					var currentSensor = Program.SensorSchemas.Sensors.Where(x => x.Address == _currentSensor.Address).SingleOrDefault();

					DumpSensorInformationToScreenLogger(_currentSensor, currentSensor);

					// Handle case where we have no writes
					if (_currentSensor.WritesRemaining > 0)
					{
						// Candidates share the current sensor's maximum pressure but have a
						// different address. For example, a sensor at 0x21 with MaxPressure 10000
						// is offered every schema entry with MaxPressure 10000 except the one at
						// 0x21. No candidates are listed when WritesRemaining is 0.
						var candidateSensors = Program.SensorSchemas.Sensors.Where(x => x.MaxPressure == (int)_currentSensor.MaxPressure && x.Address != _currentSensor.Address).ToList();
						ScreenLogger.WriteLine("Found {0} compatible sensors in schema document...", candidateSensors.Count);
						foreach (var item in candidateSensors)
						{
							_unitSensorList.Items.Add(item);
						}
						if (_unitSensorList.Items.Count > 0)
						{
							// The first candidate is preselected and setting is enabled only when
							// at least one candidate exists.
							_unitSensorList.SelectedIndex = 0;
							_unitSensorSetButton.Enabled = true;
						}
					}
				}
				else
				{
					ScreenLogger.WriteLine("Failed to read sensor information; address is invalid (0)");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorFormat("Failed to read sensor information: {0}", ex.Message);
				ScreenLogger.WriteLine("Failed to read sensor information: {0}", ex.Message);
			}
		}

		private static void DumpSensorInformationToScreenLogger(SensorConfigurationData sensorData, SensorSchema currentSensor)
		{
			ScreenLogger.NewLine();
			ScreenLogger.WriteLine("Sensor Found:");
			ScreenLogger.WriteLine("   Serial Number:    0x{0:X8}", sensorData.SerialNumber);
			ScreenLogger.WriteLine("   Address:          0x{0:X2}", currentSensor.Address);
			ScreenLogger.WriteLine("   Description:      {0}", currentSensor.Name);
			// The schema's maximum pressure is converted from millibar into the schema's own unit
			// before display.
			ScreenLogger.WriteLine("   Max. Pressure:    {0} {1}", UnitOfMeasurementConverter.ConvertPressure(currentSensor.MaxPressure, UnitOfMeasurementId.Millibar, currentSensor.UnitOfMeasurement), currentSensor.UnitOfMeasurement.GetAbbreviation());
			ScreenLogger.WriteLine("   Writes Remaining: {0}", sensorData.WritesRemaining);
			ScreenLogger.NewLine();
		}

		private void Unit_SetSensorConfigButtonClicked(object sender, EventArgs args)
		{
			// The set handler needs a prior successful read, which stores the current
			// configuration.
			if (_currentSensor == null)
			{
				MessageBoxes.ErrorBox("There is no sensor data available or the data has not been read from the sensor");
				return;
			}

			try
			{
				if (_unitSensorList.SelectedItem != null)
				{
					var selectedSensor = _unitSensorList.SelectedItem as SensorSchema;

					var result = MessageBoxes.Question($"You are about to reconfigure a sensor's address.{Environment.NewLine}This will change the sensor's address from 0x{_currentSensor.Address:X2} to 0x{selectedSensor.Address:X2}{Environment.NewLine}{Environment.NewLine}Are you sure?");

					// The write only happens after a Yes answer, because && skips
					// SetSensorConfiguration otherwise.
					if (result == DialogResult.Yes && Osprey.SetSensorConfiguration(_serialPort, _currentSensor, selectedSensor))
					{
						// Reading the sensor again shows the configuration now stored on the
						// device, not the requested one.
						var sensorConfig = Osprey.GetSensorCurrentConfiguration(_serialPort);

						var sensor = Program.SensorSchemas.Sensors.Where(x => x.Address == sensorConfig.Address).SingleOrDefault();

						DumpSensorInformationToScreenLogger(sensorConfig, sensor);

						// The list is cleared and the button disabled, so another change needs a
						// fresh read first.
						_unitSensorSetButton.Enabled = false;
						_unitSensorList.Items.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show($"Error Occurred during Sensor SET Operation: Error Message - {ex.Message}", "Sensor SET Error");
			}
		}
		#endregion
	}
}
