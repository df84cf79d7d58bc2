/*
 * Part of the main form class: it holds the form's control and connection fields, sends commands
 * typed on the advanced tab, and runs the shared zero-offset and high-calibration sequences over
 * the device serial port. Both calibration routines close _serialPort, point it at the selected
 * device port and reopen it. Each then writes one text command built from a command prefix and a
 * channel number, reads the reply with a timeout and judges success by looking for a marker word
 * in the upper-cased reply. Outcomes go to both the on-screen log and a device log keyed by serial
 * number. Ports are closed in finally blocks, so the next operation starts from a closed port.
 * High calibration takes its pressure from a connected gauge module or from a typed value, and
 * converts either one to millibar before checking it against the sensor schema's tolerances.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PCAT.Commands;
using PCAT.Controls;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.Device;
using PCAT.IO;
using PCAT.Logging;
using PCAT.PressureGauge;
using PCAT.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PCAT
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Starts out null, so code that reads it has to allow for no sensor being selected yet.
        /// </summary>
        private SensorConfigurationData _currentSensor = null;
        private PressureGaugeModel _gaugeModel;
        private List<SensorCalibrationObj> _sensCal;
        /// <summary>
        /// Picks the pressure source in Common_PerformHighCal: true reads the pressure from a gauge
        /// module, false needs a value typed by the user.
        /// </summary>
        private bool _gaugeConnected = false;
        /// <summary>
        /// Command definitions that Common_GetTestCommand searches; it must be loaded before that
        /// method runs, because the lookup dereferences it directly.
        /// </summary>
        private TestCommands _testCommands;
        /// <summary>
        /// Links the KeyDown and KeyPress handlers of the advanced command box: KeyDown sets it
        /// when Return sends a command, and the following KeyPress reads it and then clears it.
        /// </summary>
        private bool _enterPressedInEditBox = false;
        private bool _deviceConnected = false;
        private Control _focusedControl;

        private MenuStrip _pcatMenu;
        private SerialPort _threadPort;
        /// <summary>
        /// Opened only when needed in Common_PerformHighCal, using the gauge combo box text as the
        /// port name, and closed again in that method's finally block.
        /// </summary>
        private SerialPort _gaugePort;
        private ContextMenuStrip listboxContextMenu;
        /// <summary>
        /// Device port shared by the zero-offset and high-cal routines. Each routine closes it
        /// before setting PortName to _selectedDevicePort, because SerialPort refuses a PortName
        /// change while the port is open.
        /// </summary>
        private SerialPort _serialPort;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem enableValidationToolStripMenuItem;
        private ToolStripMenuItem sendToManyToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem SettingsMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        private TabPage _advancedTab;
        private TabPage _unitTab;
        private GroupBox OtherCommandsGroupBox;
        private Button _unitUnitOffButton;
        private Button _unitFactoryModeOffButton;
        private Button _unitFactoryModeOnButton;
        private GroupBox TestCommandsGroupBox;
        private PictureBox _unitTestOrientationImage;
        private Button _unitTestOrientationButton;
        private PictureBox _unitSelfTestImage;
        private Button _unitFullSelfTestButton;
        private PictureBox _unitTestReadImage;
        private Button _unitTestReadButton;
        private TabPage _panelTab;
        private GroupBox groupBox11;
        private TextBox _panelSerialNumber;
        private Button _panelSetSerialNumber;
        private Label lblSerialNo;
        private Label lblTestSerial;
        private GroupBox _panelFullTestGroupBox;
        private PictureBox _panelFullTestResultImage;
        private Button _panelFullSelfTest;
        private GroupBox _panelPowerTestGroupBox;
        private Button _panelTestPanelButton;
        private TabControl _tabControl;
        private TabPage _ospreyTab;
        private GroupBox groupBox16;
        private Button _ospreyDownloadDataButton;
        private Button _ospreyCalHighButton;
        private Button _ospreyPowerDownButton;
        private Button _ospreyCalLowButton;
        private Button _ospreyInstantReadButton;
        private Button _ospreyZeroOffsetButton;
        private Label label8;
        private Button _ospreyNewBatteryButton;
        private Button _ospreyGetBatteryLevelButton;
        private GroupBox groupBox18;
        private GroupBox groupBox19;
        private GroupBox groupBox17;
        private Label lblCustSerial;
        private TextBox _ospreyHighCalPressureTextBox;
        private Label _ospreyHighPressureUnitLabel;
        private Label lblPressurePortName;
        private Label labelUploadTipCustPage;
        private Button _ospreyUploadToServerButton;
        private Label label13;
        private Label label12;
        private DateTimePicker _ospreyDownloadTo;
        private DateTimePicker _ospreyDownloadFrom;
        private Button _ospreyFactoryModeOffButton;
        private Button _ospreyFactoryModeOnButton;
        private TabPage _mcaTab;
        private GroupBox _mcaCommandsGroupBox;
        private GroupBox groupBox26;
        private TextBox _mcaSerialNumberTextBox;
        private GroupBox groupBox28;
        private GroupBox groupBox29;
        private Label _ospreyMcaHighPressureUnitLabel;
        private TextBox _mcaHighCalPressureTextBox;
        private Button _mcaCustomerCalLowButton;
        private Button _mcaCalHighButton;
        private Button _mcaZeroOffsetButton;
        private Label lblTalonSerial;
        private TextBox _advancedCommandTextBox;
        private Label label4;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private PictureBox _unitOrientationCalImage;
        private Button _unitOrientationCalButton;
        private TabPage _sensorCalTab;
        private GroupBox groupBox31;
        private NumericUpDown numericOspreyMinmum;
        private Label label18;
        private Label label14;
        private NumericUpDown numericSteps;
        private Label label17;
        private NumericUpDown numericOspreyMaximum;
        private GroupBox groupBoxSensorHeader;
        private ComboBox comboLiveOspreyChannels;
        private Chart chart1;
        private GroupBox groupBox27;
        private ComboBox comboPaceModules;
        private ComboBox _unitSensorList;
        private Button _unitSensorReadButton;
        private Button _unitSensorSetButton;
        private GroupBox _sensorConfigGroupBox;
        private Label label19;
        private NumericUpDown numericTolerance;
        private Label lblOspreyReading;
        private System.Windows.Forms.Timer timerReadFromOsprey;
        private Label lblPACEReading;
        private Label lblErrorReading;
        private GroupBox groupReadings;
        private Button buttonTest;
        private Button btnGotoPressure;
        private DataGridView dataGridView1;
        private Button btnExportData;
        private DataGridViewTextBoxColumn Step;
        private DataGridViewTextBoxColumn Target;
        private DataGridViewTextBoxColumn OspReading;
        private DataGridViewTextBoxColumn PaceReading;
        private DataGridViewTextBoxColumn StepDiff;
        private DataGridViewTextBoxColumn PaceDiff;
        private DataGridViewTextBoxColumn Threshold;
        private DataGridViewTextBoxColumn Result;
        private Button btnCalInfo;
        private PictureBox pictureCalInfo;
        private ComboBox comboSettlingDelay;
        private ComboBox comboPacePressure;
        private Button buttonClearData;
        private Label label22;
        private Label label21;
        private Label lblSensorPosition;
        private TableLayoutPanel _connectionsTableLayoutPanel;
        private Label label20;
        private ComboBox _ospreyComPort;
        private Label _serialLabel;
        private TextBox _connectedSerialNumberTextBox;
        private PictureBox _ospreyConnectionImage;
        private TableLayoutPanel _mainTableLayoutPanel;
        private TableLayoutPanel _consoleTableLayoutPanel;
        private FlowLayoutPanel _consoleControlLayoutPanel;
        private Button _clearConsoleButton;
        private TextBox _consoleTextBox;
        private ComboBox _gaugeComPort;
        private Label label1;
        private PictureBox _gaugeConnectionImage;
        private Label label2;
        private TextBox _gaugeModelTextBox;
        private Label label3;
        private GaugeModulesComboBox _gaugeModulesComboBox;
        private Label label5;
        private UnitOfMeasurementComboBox _pcatUnitOfMeasurement;
        private GroupBox _mcaProductionCommandsGroupBox;
        private PictureBox _mcaOrientationCalImage;
        private Button _mcaOrientationCalButton;
        private PictureBox _mcaSelfTestImage;
        private McaSensorComboBox _mcaSensorComboBox;
        private Button _mcaReadPressureButton;
        private PictureBox _mcaConnectedImage;
        private Label label6;
        private TabPage _finalTestTab;
        private GroupBox groupBox1;
        private PictureBox _finalOrientationCalImage;
        private Button _finalOrientationCalButton;
        private PictureBox _finalFullSelfTestImage;
        private Button _finalFullSelfTestButton;
        private GroupBox _finalConfigurationGroupBox;
        private GroupBox _finalSensorTestsGroupBox;
        private GroupBox _finalUnitTestsGroupBox;
        private Button _finalFactoryModeOffButton;
        private Button _finalNewBatteryButton;
        private Button _finalTestReadButton;
        private Button _finalHighCalButton;
        private Button _finalCalAndTestButton;
        private Button _finalCalLowButton;
        private ComboBox _finalLocaleComboBox;
        private Label label9;
        private Button _finalConfigureSettingsButton;
        private Label _finalHighCalUnit;
        private TextBox _finalHighCalTextBox;
        private PictureBox _mcaTestReadImage;
        private Button _mcaTestReadButton;
        private PictureBox _mcaCalAndTestImage;
        private Button _mcaCalAndTestButton;
        private PictureBox _finalCalAndTestImage;
        private ToolStripMenuItem _pressureGaugeToolStripMenuItem;
        private ToolStripMenuItem _fileToolStripMenuItem;
        private ToolStripMenuItem pressureGaugeToolStripMenuItem;
        private ToolStripMenuItem _helpToolStripMenuItem;
        private ToolStripMenuItem _fileSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _fileExitToolStripMenuItem;
        private ToolStripMenuItem _pressureGaugeZeroOutputPressureToolStripMenuItem;
        private ToolStripMenuItem _helpAboutToolStripMenuItem;
        private ToolStripMenuItem _pressureGaugeTareModules;
        private PictureBox _finalTestReadImage;
        private Button _finalGPSTestButton;
        private TabPage _returnsTab;
        private GroupBox _returnsConfigurationSection;
        private Button _returnsClearErrorLogButton2;
        private ComboBox _returnsLocaleComboBox;
        private Label label10;
        private Button _returnsFactoryModeOffButton;
        private Button _returnsConfigureSettingsButton;
        private Button _returnsNewBatteryButton;
        private GroupBox _returns2ndTestsSections;
        private Button _returnsOrientationCalButton;
        private PictureBox _returnsOrientationCalImage;
        private Button _returnsFullSelfTestWithMcaButton;
        private PictureBox _returnsFullSelfTestWithMCAImage;
        private GroupBox _returnsCalibrationTests;
        private PictureBox _returnsTestReadImage2;
        private Label _returnsHighCalUnit;
        private TextBox _returnsHighCalTextBox;
        private Button _returnsTestReadButton2;
        private PictureBox _returnsCalAndTestImage;
        private Button _returnsHighCalButton;
        private Button _returnsCalAndTestButton;
        private Button _returnsCalLowButton;
        private GroupBox _returnsInitalTestsSection;
        private Button _returnsTestGPSButton;
        private Button _returnsFactoryModeOnButton;
        private PictureBox _returnsTestReadImage1;
        private Button _returnsTestReadButton1;
        private Button _returnsClearErrorLogButton1;
        private Button _returnsViewErrorLogButton;
        private Button _returnsCurrentTestsButton;
        private Button _finalClearErrorLogButton;
        private Button _mcaSelfTestButton;
        private GroupBox _finaUnitInitialisationGroupBox;
        private Button _finalSerialPortReconnectButton;
        private Button _finalFactoryModeOnButton;
        private Button _finalPowerDownButton;
        private Button _mcaProductionCalLowButton;
        private GroupBox _panelSetSerialNumberGroupBox;
        private GroupBox _panelUnitInitialisationGroupBox;
        private Button _panelFactoryModeOnButton;
        private Button _panelSerialPortReconnectButton;
        private Button _returnsSerialPortReconnectButton;
        private Button _mcaClearMcaErrorLogButton;
        private GroupBox _returnsOtherCommandsGroupBox;
        private Button _returnsResetBatteryFlagButton;
        private Button _returnsDonorSensorWipeButton;
        private Button _returnsFullSelfTestWithoutMcaButton;
        private PictureBox _returnsFullSelfTestWithoutMCAImage;

        #region Unit Tab

        /// <summary>
        /// Selection changes in this list do nothing here.
        /// </summary>
        private void listBoxBasicCmds_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selection changes in this list do nothing here.
        /// </summary>
        private void listBoxAdvCmds_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        #endregion Unit Tab

        #region AdvancedTab

        /// <summary>
        /// Sends the typed command when Return is pressed, so the user does not need to click the
        /// send button.
        /// </summary>
        private void textBoxCmdString_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendCommandMessage();

                // WinForms raises KeyDown before KeyPress for the same key. This flag tells the
                // KeyPress handler that the Return character has already been acted on.
                _enterPressedInEditBox = true;
            }
        }

        /// <summary>
        /// Swallows the character that Return generates after KeyDown has sent the command, so the
        /// text box does not process it a second time.
        /// </summary>
        private void textBoxCmdString_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_enterPressedInEditBox == true)
            {
                // Marking the event handled stops the TextBox from acting on the Return character.
                e.Handled = true;
            }
            // Cleared on every key press, whether or not Return was seen, so only the single
            // keystroke right after a sent command is suppressed.
            _enterPressedInEditBox = false;
        }

        /// <summary>
        /// From a Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _buttonSendCommand_Click_1(object sender, EventArgs e)
        {
            // Uses the same path as pressing Return in the command box, so both ways of sending
            // behave the same.
            SendCommandMessage();
        }

        /// <summary>
        /// (Send Command via Advance Tab) - Generic
        /// </summary>
        private void SendCommandMessage()
        {
            // The text is sent as typed, with no trimming or validation apart from the empty check
            // below.
            string command = _advancedCommandTextBox.Text;

            // empty?
            if (string.IsNullOrEmpty(command))
            {
                // An empty box gives only a log warning; the user sees no message and nothing goes
                // to the port.
                _logger.Warn("Trying to send an empty command");
                return;
            }

            // send command
            _advancedTabSerialThread.SendCommand(command);
        }

        #endregion AdvancedTab

        #region Common Functions

        /// <summary>
        /// Retrieve a test command from the "TestCommands.json" file
        /// </summary>
        /// <param name="commandName">Name of command to retrieve</param>
        /// <returns>The command entry or null on failure</returns>
        private TestCommand Common_GetTestCommand(string commandName)
        {
            // Searches only the Panel list. Each entry's name is lower-cased but commandName is
            // not, so a name passed with capital letters never matches. SingleOrDefault throws if
            // two entries share a lower-cased name, and returns null when none match.
            TestCommand testCommand = _testCommands.Panel.Where(x => x.Name.ToLower() == commandName).SingleOrDefault();
            if (testCommand != null)
            {
                return testCommand;
            }

            // When the command is not found, the error goes to both the screen log and the
            // application log, and the caller receives null, which it must check for.
            string message = string.Format("Could not find command '{0}' in test command file", commandName);

            // log to screen and file
            ScreenLogger.WriteLine(message);
            _logger.Error(message);
            return null;
        }

        /// <summary>
        /// Perform a zero offset on the sensor
        /// </summary>
        /// <param name="channel">Sensor channel</param>
        /// <param name="serialNumber">Serial number of unit</param>
        /// <param name="deviceType">Device type to log to</param>
        /// <param name="testType">Test type, display to user</param>
        private void Common_PerformZeroOffset(int channel, string serialNumber, DeviceType deviceType, TestType testType)
        {
            // A blank line in the device log separates this zero-offset attempt from earlier
            // entries for the same serial number.
            DeviceLogger.WriteEmptyLine(serialNumber, deviceType);
            DeviceLogger.WriteLine(serialNumber, deviceType, "Sending zero offset command to channel {0}; test type={1}", channel, testType);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine("Sending Zero Offset command to channel {0}; test type={1}", channel, testType);

            try
            {
                // The controls are switched into their test state here, and the finally block
                // switches them back even if the port fails.
                SetTestControlStates(true);

                // The close and reopen make sure the port is aimed at the device currently
                // selected, even if another routine last left it pointing elsewhere.
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;  //Select the port of interest
                _serialPort.Open();

                // The command is the zero-channel prefix directly followed by the channel number;
                // channel 2, for example, gives the prefix followed by "2" with no separator.
                string buildCommand = string.Format("{0}{1}", Commands_Osprey.Osprey_Zero_Ch, channel);
                _serialPort.WriteLine(buildCommand);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, buildCommand);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOutgoingMessageFormat, buildCommand);

                // The reply is read with a timeout argument of 1000. The reply is trimmed only for
                // logging; the success check below uses the untrimmed text.
                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                DeviceLogger.WriteLine(serialNumber, deviceType, response.Trim());

                // Success means the upper-cased reply contains TARE_OFFSET_COUNT, so the check
                // ignores case. A reply without it is logged as a failure but does not throw, and
                // the method then ends normally.
                if (response.ToUpper().Contains("TARE_OFFSET_COUNT") == false)
                {
                    ScreenLogger.WriteLine(Strings.SensorZeroOffsetFailed);
                    DeviceLogger.WriteLine(serialNumber, deviceType, Strings.SensorZeroOffsetFailed);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including failure to open the port or a read timeout, ends here.
                // It is reported to the user as the serial port not responding.
                _logger.Error("Failed to zero offset sensor", ex);

                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralSerialPortNotResponding);
            }
            finally
            {
                // Closing here leaves the port closed for the next routine, which relies on
                // setting PortName while the port is closed.
                _serialPort.Close();

                SetTestControlStates(false);
            }
        }

        /// <summary>
        /// Perform a high calibration on the provided channel
        /// </summary>
        /// <param name="channel">Channel</param>
        /// <param name="highCalPressure">Possible high pressure value to test with</param>
        private void Common_PerformHighCal(int channel, string highCalPressure)
        {
            // Channel 1 is logged under DeviceType.Osprey with the selected unit's serial number.
            // Any other channel is logged under DeviceType.MCA with the serial number typed in the
            // MCA text box.
            DeviceType deviceType = (channel == 1) ? DeviceType.Osprey : DeviceType.MCA;
            string serialNumber = (channel == 1) ? _selectedSerialNumber : _mcaSerialNumberTextBox.Text;

            // This check sits outside the try block, so returning here skips the finally block and
            // leaves port state and the cursor unchanged.
            if (_connectedDeviceSensorDetails.ContainsKey(channel) == false)
            {
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralCouldNotFindDeviceSensorFormat, channel);
                MessageBoxes.ErrorBox(Strings.GeneralCouldNotFindDeviceSensorFormat, channel);
                return;
            }

            try
            {
                string commandToSend = string.Empty;
                // The sensor address stored for this channel is the key used to find the
                // calibration limits in the sensor schema list.
                var address = _connectedDeviceSensorDetails[channel].Address;
                // SingleOrDefault returns null when no schema has this address and throws when
                // more than one does; that exception is handled by the catch below.
                var sensorSchema = Program.SensorSchemas.Sensors.Where(x => x.Address == address).SingleOrDefault();
                if (sensorSchema == null)
                {
                    DeviceLogger.WriteLine(serialNumber, deviceType, "Could not find sensor schema entry; address={0}", address);
                    MessageBoxes.ErrorBox("Could not find sensor schema description for sensor address={0}.{1}{1}Please contact Valvitix support for assistance.", address, Environment.NewLine);
                    return;
                }

                // Only validate value if no gauge is used
                if (_gaugeConnected == false && string.IsNullOrEmpty(highCalPressure) == true)
                {
                    MessageBoxes.ErrorBox("A high cal. pressure value is required.");
                    return;
                }

                // Every return after this point is inside the try block, so the finally block
                // always closes both ports and restores the cursor.
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;  //Select the port of interest
                _serialPort.Open();

                // set the time so we can check when will the device be updated
                SetDeviceTimeForHighCal(serialNumber, deviceType);

                // Gauge path: the test pressure is measured by a gauge module instead of being
                // typed.
                if (_gaugeConnected == true)
                {
                    // The gauge port is opened only if it is closed. Its name comes from the gauge
                    // combo box text at the moment of the call.
                    if (_gaugePort.IsOpen == false)
                    {
                        _gaugePort.PortName = _gaugeComPort.Text;
                        _gaugePort.Open();
                    }

                    // try and find a gauge module that is just large enough but also not too large,
                    // works on PCAT-377
                    var module = _gaugeModules
                        .OrderBy(x => x.RangeInMillibar)
                        .Where(x => x.RangeInMillibar >= sensorSchema.HighCalPressure)
                        .FirstOrDefault();

                    // No module has a range that reaches the schema's HighCalPressure, so the
                    // calibration stops before any command goes to the device.
                    if (module == null)
                    {
                        DeviceLogger.WriteLine(serialNumber, deviceType, "Could not find suitable pressure gauge module to perform test");
                        MessageBoxes.ErrorBox("Could not find suitable pressure gauge module to perform test.{0}{0}Please contact Valvitix support for assistance.", Environment.NewLine);
                        return;
                    }

                    // This reading is in the module's current unit, which may not be millibar, so
                    // it is converted below before any comparison.
                    double gaugePressure = PressureGaugeHelper.ReadPressure(_gaugePort, _gaugeModel, module);

                    // convert pressure to millibar if necessary, also works on PCAT-377
                    UnitOfMeasurementId currentUnit = PressureGaugeHelper.GetCurrentPaceModuleUnit(_gaugePort, _gaugeModel, module.Number);
                    // Tolerances and the MBAR field of the command are both in millibar, so any
                    // other module unit is converted first.
                    if (currentUnit != UnitOfMeasurementId.Millibar)
                    {
                        gaugePressure = UnitOfMeasurementConverter.ConvertPressure(gaugePressure, currentUnit, UnitOfMeasurementId.Millibar);
                    }

                    // perform range value
                    if (gaugePressure < sensorSchema.HighCalTolerances.Lower || gaugePressure > sensorSchema.HighCalTolerances.Upper)
                    {
                        // The log and the message box show values in the unit chosen in the form,
                        // converted back from millibar, while the comparison itself stays in
                        // millibar.
                        DeviceLogger.WriteLine(serialNumber, deviceType, "Test pressure value is out of range; gauge pressure={0:F3} {1}",
                            UnitOfMeasurementConverter.ConvertPressure(gaugePressure, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedAbbreviation);

                        MessageBoxes.ErrorBox(Strings.CalibrationTestValueOutOfRangeFormat,
                            UnitOfMeasurementConverter.ConvertPressure(sensorSchema.HighCalTolerances.Lower, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedAbbreviation,
                            UnitOfMeasurementConverter.ConvertPressure(sensorSchema.HighCalTolerances.Upper, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedAbbreviation);
                        return;
                    }

                    // Builds the prefix, the channel, then ",MBAR=" and the value with three
                    // decimals; channel 2 at 1013.25 mbar gives the prefix followed by
                    // "2,MBAR=1013.250".
                    commandToSend = string.Format("{0}{1},MBAR={2:F3}", Commands_Osprey.Osprey_Cal_High, channel, gaugePressure);
                }
                else
                {
                    // perform range value
                    var value = double.Parse(highCalPressure);

                    // Use the selected unit of measurement because once set the value will be converted
                    var convertedMillBar = UnitOfMeasurementConverter.ConvertPressure(value, _pcatUnitOfMeasurement.SelectedUnit, UnitOfMeasurementId.Millibar);

                    // Recheck for out of range value now that we know what the convertered millibar value is
                    if (convertedMillBar < sensorSchema.HighCalTolerances.Lower || convertedMillBar > sensorSchema.HighCalTolerances.Upper)
                    {
                        DeviceLogger.WriteLine(serialNumber, deviceType, "Test pressure value is out of range; gauge pressure={0:F3} {1}",
                            UnitOfMeasurementConverter.ConvertPressure(convertedMillBar, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedAbbreviation);

                        MessageBoxes.ErrorBox(Strings.CalibrationTestValueOutOfRangeFormat,
                            UnitOfMeasurementConverter.ConvertPressure(sensorSchema.HighCalTolerances.Lower, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedUnit.GetAbbreviation(),
                            UnitOfMeasurementConverter.ConvertPressure(sensorSchema.HighCalTolerances.Upper, UnitOfMeasurementId.Millibar, _pcatUnitOfMeasurement.SelectedUnit),
                            _pcatUnitOfMeasurement.SelectedUnit.GetAbbreviation());
                        return;
                    }

                    // Same command layout as the gauge path, but the value is the converted typed
                    // pressure.
                    commandToSend = string.Format("{0}{1},MBAR={2:F3}", Commands_Osprey.Osprey_Cal_High, channel, convertedMillBar);
                }

                ScreenLogger.WriteLine(Strings.CalibratingHighPressure);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.CalibratingHighPressure);
                // The high-cal command is written only after one of the two paths above has filled
                // commandToSend; every failure branch returns before reaching here.
                _serialPort.WriteLine(commandToSend);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOutgoingMessageFormat, commandToSend);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, commandToSend);

                // High calibration uses a timeout argument of 4000, longer than the 1000 used for
                // the zero offset.
                string response = OspreyCommandHelper.ReadResponse(_serialPort, 4000); // give 4 seconds to respond
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                // The formatted result line holds the channel number, the pass or fail text and
                // the label "High Cal".
                string formattedMessage = "CH:{0} {1} {2}";
                // Success means the upper-cased reply contains RAW_SENSOR; any other reply,
                // including an empty one, is logged as a failed calibration.
                if (response.ToUpper().Contains("RAW_SENSOR") == true)
                {
                    DeviceLogger.WriteLine(serialNumber, deviceType, string.Format(formattedMessage, channel, Strings.CalibrationSuccessful, "High Cal"));
                    ScreenLogger.WriteLine(string.Format(formattedMessage, channel, Strings.CalibrationSuccessful, "High Cal"));
                }
                else
                {
                    DeviceLogger.WriteLine(serialNumber, deviceType, string.Format(formattedMessage, channel, Strings.CalibrationFailed, "High Cal"));
                    ScreenLogger.WriteLine(string.Format(formattedMessage, channel, Strings.CalibrationFailed, "High Cal"));
                }
            }
            catch (Exception ex)
            {
                // Parse errors, port errors, gauge errors and schema lookup errors all end here,
                // and the exception message is shown on screen and in the device log.
                _logger.Error("Failed to calibrate high", ex);

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.OperationFailedFormat, ex.Message);
                ScreenLogger.WriteLine(Strings.OperationFailedFormat, ex.Message);
            }
            finally
            {
                // Both ports are closed even on the manual path, where the gauge port was never
                // opened by this call.
                _serialPort.Close();
                _gaugePort.Close();

                // The cursor is set back to the default on every exit from the try block, whether
                // the calibration succeeded, failed or stopped early.
                Cursor = Cursors.Default;
            }
        }

        #endregion Common Functions
    }
}
