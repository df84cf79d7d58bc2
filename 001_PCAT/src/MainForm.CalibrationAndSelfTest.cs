/*
 * Runs the calibration, orientation and self-test routines for a device on a serial port, with a
 * pressure gauge supplying known pressures. The high cal and test drives the gauge to the sensor
 * schema's high-cal pressure and sends the measured value to the device as a cal command. It then
 * applies the test pressure and checks the device's reading against a tolerance window. The
 * orientation test and orientation cal each send one command and parse a keyed reply. The full
 * self-test runs on a worker thread and streams device output until an end marker appears or four
 * minutes pass. These routines share _serialPort, _gaugePort, _threadPort and
 * _connectedDeviceSensorDetails, and each routine's finally block closes ports or resets the gauge
 * and re-enables the test controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Web.Services.Description;
using System.Windows.Forms;
using log4net;
using log4net.Core;
using PCAT.Controls;
using PCAT.Core;
using PCAT.Core.Exceptions;
using PCAT.Core.Extensions;
using PCAT.Device;
using PCAT.Logging;
using PCAT.PressureGauge;
using PCAT.Settings;
using PCAT.UI;
using Newtonsoft.Json;
using Application = System.Windows.Forms.Application;
using Constants = PCAT.Core.Constants;
using DialogResult = System.Windows.Forms.DialogResult;
using FontStyle = System.Drawing.FontStyle;
using Timer = System.Timers.Timer;

namespace PCAT
{
    public partial class MainForm : Form
    {
        #region Methods
        #region Private Methods
        #region Controls
        /// <summary>
        /// Clears the sensor list and fills it with the connected sensors, skipping the first entry
        /// </summary>
        private void FillMcaChannelDropDown()
        {
            // Clearing first means repeated calls rebuild the list instead of appending
            // duplicates.
            this._mcaSensorComboBox.Items.Clear();
            // The first pair in enumeration order is left out, so combo index 0 corresponds to the
            // second pair.
            foreach (KeyValuePair<int, SensorDetail> keyValuePair in this._connectedDeviceSensorDetails.Skip(1))
            {
                this._mcaSensorComboBox.Items.Add(keyValuePair.Value.Description);
            }
            // The first item is selected only when there is one; with no sensors the selection
            // stays unset.
            if (this._mcaSensorComboBox.Any())
            {
                this._mcaSensorComboBox.SelectedIndex = 0;
            }
        }
        #endregion Controls

        #region Calibration & Test
        /// <summary>
        /// Perform high cal and test
        /// </summary>
        /// <returns><c>true</c> if passed, else <c>false</c> </returns>
        private bool CalAndTest(int channelNumber)
        {
            // This call is paired with SetTestControlStates(false, null) in the finally block, so
            // the control state is restored on every path out of the method.
            SetTestControlStates(true, null);

            // Channel 1 is logged as the main device. Any other channel number is treated as the
            // dual adapter, and its serial number comes from the MCA text box instead.
            var deviceType = channelNumber == 1
                ? DeviceType.Osprey
                : DeviceType.OspreyDualAdapter;
            const string message = "Performing Cal. & Test";

            var serialNumber = channelNumber == 1
                ? _selectedSerialNumber
                : _mcaSerialNumberTextBox.Text;
            DeviceLogger.WriteEmptyLine(serialNumber, deviceType);
            DeviceLogger.WriteLine(serialNumber, deviceType, message);

            // The module is captured once so that the finally block resets the same module the run
            // used, even if the combo selection changes meanwhile.
            var gaugeModule = _gaugeModulesComboBox.SelectedModule;

            try
            {
                // The schema is keyed by the address of the sensor on this channel. Any exception
                // from this lookup or from the later steps is caught below, so the method returns
                // false and the gauge is still reset.
                var sensorSchema = Program.SensorSchemas[_connectedDeviceSensorDetails[channelNumber].Address];

                // Each port is opened only when closed, so a port that is already open is reused.
                if (!_gaugePort.IsOpen)
                {
                    _gaugePort.Open();
                }

                if (!_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }

                // set the device time for a High Cal to be accepted
                // only done it the unit is in factory mode
                SetDeviceTimeForHighCal(serialNumber, deviceType);

                // Set pressure gauge to Millibar
                PressureGaugeHelper.SetModuleUnitOfMeasurement(_gaugePort, _gaugeModel, gaugeModule, UnitOfMeasurementId.Millibar);

                // Output is switched on before any pressure is commanded; the finally block
                // switches it off again.
                PressureGaugeHelper.SetOutputControl(_gaugePort, _gaugeModel, gaugeModule,
                    PressureGaugeOutputState.On);

                // This guard runs before any pressure is applied. For example, HighCalPressure
                // 1200 with MaxPressure 1000 mbar throws here, and the device never sees a cal
                // command.
                if (sensorSchema.HighCalPressure > sensorSchema.MaxPressure)
                    throw new Exception($"Trying to set a pressure that is too high for the connected sensor; pressure={sensorSchema.HighCalPressure} mbar, sensorMax={sensorSchema.MaxPressure} mbar");

                ScreenLogger.WriteLine("Setting pressure for calibration... Please wait.");

                // Waits up to the configured timeout. The value sent to the device is the pressure
                // measured on the next line, not this target.
                PressureGaugeHelper.SetOutputPressure(_gaugePort, _gaugeModel, gaugeModule, sensorSchema.HighCalPressure, 
                    ApplicationSettingsManager.Instance.PressureGaugeSetPressureTimeout);

                var gaugePressure = PressureGaugeHelper.ReadPressure(_gaugePort, _gaugeModel, gaugeModule);

                ScreenLogger.WriteLine(
                    "Output pressure set: target={0:F3} {2}, actual={1:F3} {2}",
                    sensorSchema.HighCalPressure, gaugePressure, UnitOfMeasurementId.Millibar.GetAbbreviation());

                // The command is the high-cal prefix, the channel number, a comma, the sensor's
                // unit abbreviation upper-cased, '=', and the gauge reading converted from
                // millibar to the sensor's unit with three decimals. For example, channel 2 with a
                // millibar sensor and a gauge reading of 999.8765 ends in "2,<UNIT>=999.877".
                var command =
                    $"{Commands_Osprey.Osprey_Cal_High}{channelNumber},{sensorSchema.UnitOfMeasurement.GetAbbreviation().ToUpper()}={UnitOfMeasurementConverter.ConvertPressure(gaugePressure, UnitOfMeasurementId.Millibar, sensorSchema.UnitOfMeasurement):F3}";
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);
                DeviceLogger.WriteLine(serialNumber, deviceType, command);

                _serialPort.WriteLine(command);

                // Waits up to 1000 ms for the device's reply.
                var response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
                DeviceLogger.WriteLine(serialNumber, deviceType, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                // The reply is upper-cased first, so the match ignores case. Throwing hands the
                // failure to the catch block, which logs it and returns false.
                if (response.ToUpper().Contains("ALLOWED_VARIANCE_EXCEEDED"))
                    throw new Exception("Failed to set high cal on target device: ALLOWED_VARIANCE_EXCEEDED");

                ScreenLogger.WriteLine("Setting pressure for test read... Please wait.");

                // The value returned here is only logged; the gauge is read again below for the
                // comparison.
                var setPressure = PressureGaugeHelper.SetOutputPressure(_gaugePort, _gaugeModel, gaugeModule, sensorSchema.TestPressure,
                    ApplicationSettingsManager.Instance.PressureGaugeSetPressureTimeout);

                ScreenLogger.WriteLine($"Pressure set to {setPressure:F3} {UnitOfMeasurementId.Millibar.GetAbbreviation()} for test read");

                gaugePressure = PressureGaugeHelper.ReadPressure(_gaugePort, _gaugeModel, gaugeModule);                

                // The gauge's current unit decides which unit the acceptance window below is
                // expressed in.
                var gaugeUnit = PressureGaugeHelper.GetCurrentPaceModuleUnit(_gaugePort, _gaugeModel, this._gaugeModulesComboBox.SelectedModuleNumber);

                // A reading in any unit other than millibar is converted to millibar before the
                // comparison.
                var sensorReading = Osprey.ReadPressure(_serialPort, channelNumber);
                if (sensorReading.UnitOfMeasurement != UnitOfMeasurementId.Millibar)
                {
                    sensorReading.ConvertTo(UnitOfMeasurementId.Millibar);
                }

                // The window is TestPressure ± ThresholdLimit, both taken as millibar, and
                // converted to the gauge's unit when the gauge is not in millibar. For example,
                // TestPressure 500 and ThresholdLimit 2 give 498 to 502 mbar.
                var threshold = gaugeUnit != UnitOfMeasurementId.Millibar
                    ? new
                    {
                        Minimum = UnitOfMeasurementConverter.ConvertPressure(sensorSchema.TestPressure - sensorSchema.ThresholdLimit, UnitOfMeasurementId.Millibar, gaugeUnit),
                        Maximum = UnitOfMeasurementConverter.ConvertPressure(sensorSchema.TestPressure + sensorSchema.ThresholdLimit, UnitOfMeasurementId.Millibar, gaugeUnit)
                    }
                    : new
                    {
                        Minimum = sensorSchema.TestPressure - sensorSchema.ThresholdLimit,
                        Maximum = sensorSchema.TestPressure + sensorSchema.ThresholdLimit
                    };

                // Both bounds are inclusive, so with a 498 to 502 window a reading of exactly 502
                // passes.
                var testResult = sensorReading.Pressure >= threshold.Minimum && sensorReading.Pressure <= threshold.Maximum;

                var resultMessage = testResult ? Strings.SensorCalAndTestPassed : Strings.SensorCalAndTestFailed;
                // calculate the offset

                var errorBand = Osprey.CalculateErrorBand(sensorSchema, gaugePressure, sensorReading);

                // One summary line carries the channel, verdict, gauge and sensor values, the
                // window and the error band, and goes to both the device log and the screen.
                var logOutput =
                    $"CH:{channelNumber} {resultMessage}. " + 
                    $"Gauge: {gaugePressure:F3} {gaugeUnit.GetAbbreviation()}, " +
                    $"Sensor: {sensorReading.Pressure:F3} {gaugeUnit.GetAbbreviation()}, " +
                    $"Acceptable Range: {threshold.Minimum:F3} to {threshold.Maximum:F3} {gaugeUnit.GetAbbreviation()}. " +
                    $"Error band: {errorBand}";
                DeviceLogger.WriteLine(serialNumber, deviceType, logOutput);
                ScreenLogger.WriteLine(logOutput);

                return testResult;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above lands here and becomes false, including the
                // two deliberate throws for excess pressure and ALLOWED_VARIANCE_EXCEEDED.
                this._logger.Error("Failed high cal. & test", ex);
                DeviceLogger.WriteLine(serialNumber, deviceType, "Failed high cal. & test: {0}", ex.Message);
                ScreenLogger.WriteLine("Failed high cal. & test: {0}", ex.Message);
                return false;
            }
            finally
            {
                // This block runs after a pass, a fail or an exception. It sets pressure to 0 with
                // the default timeout constant, switches output off, and restores the module to
                // the unit selected in the UI, undoing the millibar switch. An exception thrown
                // here is not caught and leaves the method.
                ScreenLogger.WriteLine("Setting pressure output to 0... Please wait.");
                PressureGaugeHelper.SetOutputPressure(_gaugePort, _gaugeModel, gaugeModule, 0.00, ApplicationSettings.DEFAULT_PRESSURE_GAUGE_SET_PRESSURE_TIMEOUT);
                PressureGaugeHelper.SetOutputControl(_gaugePort, _gaugeModel, gaugeModule, PressureGaugeOutputState.Off);
                PressureGaugeHelper.SetModuleUnitOfMeasurement(_gaugePort, _gaugeModel, gaugeModule, this._pcatUnitOfMeasurement.SelectedUnit);

                ScreenLogger.WriteLine(Strings.GeneralReady);
                DeviceLogger.WriteEmptyLine(serialNumber, deviceType);
                SetTestControlStates(false, null);
            }
        }  

        /// <summary>
        /// The factory mode required to set date/time for high cal
        /// </summary>
        /// <param name="serialNumber">device serial number</param>
        /// <param name="deviceType">type of device (OSPREY, OSPREY_DUAL_ADAPTER)</param>
        private void SetDeviceTimeForHighCal(string serialNumber, DeviceType deviceType)
        {
            // Outside factory mode nothing is sent. Otherwise the current UTC time is logged in
            // round-trip "o" format and sent as Unix time. The reply is read with a 1000 ms wait,
            // but its content is not checked.
            if (OspreyCommandHelper.IsInFactoryMode(this._serialPort))
            {
                var time = DateTime.UtcNow;
                ScreenLogger.WriteLine(Strings.HighCalSetTimeFormat, time.ToString("o"));
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.HighCalSetTimeFormat, time.ToString("o"));

                this._serialPort.WriteLine(string.Format(Commands_Osprey.SetTimeFormat, time.ToUnixTime()));
                OspreyCommandHelper.ReadResponse(this._serialPort, 1000);
            }           
        }
        #endregion

        #region Test Orientation

        /// <summary>
        /// Tests the orientation of the device.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns><c>true</c> if passed, else <c>false</c></returns>
        private bool TestOrientation(DeviceType deviceType)
        {
            // The main device uses the selected serial number, and any other device type uses the
            // MCA text box.
            var serialNumber = deviceType == DeviceType.Osprey
                ? _selectedSerialNumber
                : _mcaSerialNumberTextBox.Text;

            try
            {
                // SerialPort only allows PortName to change while the port is closed, so the port
                // is closed, retargeted to the selected device port and reopened.
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                var command = deviceType == DeviceType.Osprey
                    ? Commands_Osprey.MemsTest
                    : Commands_Osprey.MemsTestDualAdapter;

                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                // Waits up to the configured orientation-test timeout for the reply.
                var response = OspreyCommandHelper.ReadResponse(_serialPort, ApplicationSettingsManager.Instance.DeviceOrientationTestTimeout);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                // The trimmed reply is parsed into named parameters that can be looked up by key.
                var ospreyResponse = new OspreyResponse(response.Trim());

                // The test passes only when MEMS_TEST is present and its value contains "PASS",
                // and that Contains check is case-sensitive. A reply without the parameter is
                // logged as unrecognised and counts as a failure.
                if (ospreyResponse.ContainsParameter("MEMS_TEST", true))
                {
                    if (ospreyResponse["MEMS_TEST"].Contains("PASS"))
                    {
                        DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOrientationTestPassed);
                        ScreenLogger.WriteLine(Strings.GeneralOrientationTestPassed);
                        return true;
                    }

                    DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOrientationTestFailed);
                    ScreenLogger.WriteLine(Strings.GeneralOrientationTestFailed);
                    return false;
                }

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralUnrecognisedResponse);
                ScreenLogger.WriteLine(Strings.GeneralUnrecognisedResponse);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Device orientation test failed", ex);
                DeviceLogger.WriteLine(serialNumber, deviceType,
                    Strings.UnitOrientationTestFailedFormat, ex.Message);
                ScreenLogger.WriteLine(Strings.UnitOrientationTestFailedFormat, ex.Message);
                return false;
            }
            finally
            {
                // The port is closed on every path, so callers find it closed after this method
                // returns.
                _serialPort.Close();
            }
        }

        /// <summary>
        /// Orientation cals the specified device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns><c>true</c> if passed, else <c>false</c></returns>
        private bool OrientationCal(DeviceType deviceType, int channelNumber)
        {
            var serialNumber = deviceType == DeviceType.Osprey
                ? _selectedSerialNumber
                : _mcaSerialNumberTextBox.Text;
            // The command is built from the format string and the channel number before the try
            // block, so it is also available for logging.
            var command = string.Format(Commands_Osprey.OrientationCalFormat, channelNumber);

            try
            {
                // Outside factory mode the method returns false without sending any command.
                if (!OspreyCommandHelper.IsInFactoryMode(_serialPort))
                {
                    ScreenLogger.WriteLine(Strings.GeneralFactoryModeRequired);
                    DeviceLogger.WriteLine(serialNumber, deviceType,
                        Strings.GeneralFactoryModeRequired);
                    return false;
                }

                // SingleOrDefault yields null when no sensor matches. If several sensors share the
                // address it throws, and the catch below turns that into false.
                var sensorSchema = Program.SensorSchemas.Sensors
                    .Where(x => x.Address == _connectedDeviceSensorDetails[channelNumber].Address)
                    .SingleOrDefault();

                if (sensorSchema != null)
                {
                    // Sensors rated above 100 get an info box and false; a maximum of exactly 100
                    // proceeds. A sensor missing from the schema only logs a warning and also
                    // proceeds.
                    if (sensorSchema.MaxPressure > 100)
                    {
                        MessageBoxes.InfoBox("This operation is only required for 100 mbar sensors");
                        return false;
                    }
                }
                else
                {
                    // X2 prints the address as two upper-case hex digits, e.g. 10 becomes "0A".
                    _logger.WarnFormat(
                        "Sensor not defined in schema; address={0:X2}",
                        _connectedDeviceSensorDetails[channelNumber].Address);
                }

                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                // Waits up to the configured orientation-cal timeout.
                var response = OspreyCommandHelper.ReadResponse(_serialPort, ApplicationSettingsManager.Instance.DeviceOrientationCalTestTimeout);
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                var ospreyResponse = new OspreyResponse(response.Trim());

                if (ospreyResponse.ContainsParameter("SENS_OR_OFF", true))
                {
                    // This is an exact, case-insensitive comparison: "pass" passes, but "PASSED"
                    // fails.
                    if (string.Compare(ospreyResponse["SENS_OR_OFF"], "PASS", true) == 0)
                    {
                        DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOrientationCalPassed);
                        ScreenLogger.WriteLine(Strings.GeneralOrientationCalPassed);
                        return true;
                    }

                    DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOrientationCalFailed);
                    ScreenLogger.WriteLine(Strings.GeneralOrientationCalFailed);
                    return false;
                }

                // A reply without SENS_OR_OFF is reported as a failed cal rather than as an
                // unrecognised response.
                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOrientationCalFailed);
                ScreenLogger.WriteLine(Strings.GeneralOrientationCalFailed);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Device orientation test failed", ex);
                DeviceLogger.WriteLine(serialNumber, deviceType,
                    Strings.GeneralOrientationCalFailedFormat, ex.Message);
                ScreenLogger.WriteLine(Strings.GeneralOrientationCalFailedFormat, ex.Message);
                return false;
            }
            finally
            {
                // As in the orientation test, the port is left closed on every path.
                _serialPort.Close();
            }
        }
        #endregion

        #region Self Test
        /// <summary>
        /// Perform a full self-test on the connected device
        /// </summary>
        /// <param name="parameter">Setup references</param>
        private void FullSelfTestThreadProc(object parameter)
        {
            // GetType is compared exactly, so a subclass of ThreadOperationWithPictureBoxControl
            // is rejected too. This return happens before the controls are disabled, so nothing
            // needs restoring.
            if (parameter == null || parameter.GetType() != typeof(ThreadOperationWithPictureBoxControl))
            {
                _logger.Error("parameter is not valid incorrect type (requires ThreadOperationWithImageControl) or object is null)");
                MessageBoxes.ErrorBox(Strings.GeneralInternalApplicationError);
                return;
            }

            var threadSetup = parameter as ThreadOperationWithPictureBoxControl;

            // The image starts as failed, so an exception partway through leaves the failed image
            // showing.
            SetPictureBoxImage(threadSetup.PictureBox, Images.TestFailed);

            SetTestControlStates(true, null);

            DeviceLogger.WriteEmptyLine(threadSetup.DeviceSerial, DeviceType.Osprey);
            DeviceLogger.WriteLine(threadSetup.DeviceSerial, DeviceType.Osprey, Strings.PerformingSelfTestFormat,
                threadSetup.TestType);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.PerformingSelfTestFormat, threadSetup.TestType);

            // Invoke runs UpdateProgress on the form's thread and waits for it to finish before
            // the test continues.
            this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

            try
            {
                // The thread port is closed, pointed at the port named in the setup and reopened,
                // because PortName cannot change while the port is open.
                _threadPort.Close();
                _threadPort.PortName = threadSetup.PortName;
                _threadPort.Open();

                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                bool bPassed = true;
                string data = string.Empty;
                string overallResult = string.Empty;

                string command;
                // Panel tests use the panel self-test command. An unknown type throws, and the
                // catch below logs it.
                switch (threadSetup.TestType)
                {
                    case TestType.Panel:
                        command = Commands_Osprey.SelfTestPanel;
                        break;
                    // A whole unit (box, unit, final and MCA tests) takes the box self-test.
                    case TestType.Box:
                    case TestType.Unit:
                    case TestType.Final:
                    case TestType.Mca:
                        command = Commands_Osprey.SelfTestBox;
                        break;
                    default:
                        throw new Exception($"Unsupported or unrecognised test type: {threadSetup.TestType}");
                }

                _threadPort.WriteLine(command);
                // The clock starts right after the command is sent and is the basis for the
                // four-minute limit.
                var startTime = DateTime.UtcNow;

                DeviceLogger.WriteLine(threadSetup.DeviceSerial, DeviceType.Osprey,
                    Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                // A ReadLine timeout becomes empty data, so the loop keeps polling. Every chunk is
                // appended to overallResult. The loop ends once the accumulated output contains
                // "CSS" or the factory-mode text, or once four minutes have passed since the
                // start.
                do
                {
                    try
                    {
                        data = _threadPort.ReadLine();
                    }
                    catch (TimeoutException)
                    {
                        data = string.Empty;
                    }

                    overallResult += data;
                    if (!string.IsNullOrEmpty(data))
                    {
                        // One chunk can hold several lines, so it is split and each non-empty line
                        // is logged trimmed.
                        var lines = data.Split(Constants.NEW_LINE_SPLIT_CHARACTERS);

                        foreach (var line in lines)
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                                DeviceLogger.WriteLine(threadSetup.DeviceSerial,DeviceType.Osprey,Strings.GeneralIncomingMessageFormat,line.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, line.Trim());
                            }
                        }

                        this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                } while (!overallResult.Contains("CSS") && 
                    !overallResult.Contains("UNIT IS IN FACTORY MODE") && startTime.AddMinutes(4) >= DateTime.UtcNow);

                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 5);

                // The whole output is searched case-insensitively, so a single line containing
                // "Error" anywhere fails the test.
                if (overallResult.ToLower().Contains("failed") || overallResult.ToLower().Contains("error") ||
                    overallResult.ToLower().Contains("invalid command"))
                {
                    bPassed = false;
                }

                // This repeats the loop's time condition to tell a timeout apart from a normal
                // finish, and a timeout counts as a failure.
                if (startTime.AddMinutes(4) < DateTime.UtcNow)
                {
                    DeviceLogger.WriteLine(threadSetup.DeviceSerial,DeviceType.Osprey,Strings.GeneralRequestTimedOut);
                    ScreenLogger.WriteLine(Strings.GeneralRequestTimedOut);
                    bPassed = false;
                }

                // This check looks only at the last chunk read, not at the accumulated output.
                if (data.Contains("UNIT IS IN FACTORY MODE"))
                {
                    DeviceLogger.WriteLine(threadSetup.DeviceSerial,DeviceType.Osprey,"Device is being reset");
                    ScreenLogger.WriteLine("Device is being reset");
                    bPassed = false;
                }

                // The picture box and both logs report the same verdict.
                if (bPassed)
                {
                    SetPictureBoxImage(threadSetup.PictureBox, Images.TestPassed);
                    DeviceLogger.WriteLine(threadSetup.DeviceSerial, DeviceType.Osprey, Strings.GeneralSelfTestPassed);
                    ScreenLogger.WriteLine(Strings.GeneralSelfTestPassed);
                }
                else
                {
                    SetPictureBoxImage(threadSetup.PictureBox, Images.TestFailed);
                    DeviceLogger.WriteLine(threadSetup.DeviceSerial, DeviceType.Osprey, Strings.GeneralSelfTestFailed);
                    ScreenLogger.WriteLine(Strings.GeneralSelfTestFailed);
                }

                ScreenLogger.WriteLine(Strings.GeneralReady);
                return;
            }
            catch (Exception ex)
            {
                _logger.Error("Error running full self-test", ex);
                ScreenLogger.WriteLine("Error running full self-test: {0}", ex.Message);
                DeviceLogger.WriteLine(threadSetup.DeviceSerial, DeviceType.Osprey,
                    "Error running full self-test: {0}", ex.Message);
                return;
            }
            finally
            {
                // This block runs after the returns in both try and catch. It closes the port,
                // sets progress to 100 and re-enables the controls.
                _threadPort.Close();
                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 100);

                SetTestControlStates(false, null);
            }
        }

        /// <summary>
        /// Updates the picture box
        /// </summary>
        /// <param name="pictureBox"></param>
        /// <param name="image"></param>
        private void SetPictureBoxImage(PictureBox pictureBox, Image image)
        {
            // When called from another thread, the update is marshalled to the control's thread,
            // and Invoke waits until the image is set.
            if (pictureBox.InvokeRequired)
            {
                pictureBox.Invoke(new UpdatePictureBoxDelegate((c, i) => c.Image = i), pictureBox,
                    image);
            }
            else
            {
                pictureBox.Image = image;
            }
        }
        #endregion

        #region Event Handlers
        private void exitToolStripMenuItem_Click(object sender, EventArgs args)
        {
            Close();
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // Setting Owner ties the dialog to this form; the using block disposes the dialog once
            // ShowDialog returns.
            using (var dialog = new AboutDialog())
            {
                dialog.Owner = this;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the settings dialog
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="args">event arguments</param>
        private void _fileSettingsToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // The dialog is given this form's fingerprint value, shown modally and disposed on
            // return.
            using (var dialog = new SettingsDialog(this._fingerPrint))
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Sets all gauge modules to 0.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="args">event arguments</param>
        private void _pressureGaugeZeroOutputPressureToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // A gauge that cannot control pressure throws before the confirmation is shown, and
            // this handler does not catch it.
            if (!_gaugeModel.SupportsPressureControl())
                throw new UnsupportedPressureGaugeException(_gaugeModel);

            // Only an explicit Yes continues; any other answer leaves every module untouched.
            if (MessageBoxes.Question("Are you sure you want to set output pressure for all gauge modules to 0?") != DialogResult.Yes)
            {
                return;
            }

            // Each module is handled on its own. A failure is logged and the loop moves to the
            // next module.
            foreach (var module in this._gaugeModules)
            {
                PressureGaugeHelper.ReadPressure(_gaugePort, _gaugeModel, module);
                PressureGaugeHelper.GetCurrentPaceModuleUnit(_gaugePort, _gaugeModel, module.Number);

                _logger.InfoFormat("Setting output pressure to 0 for gauge module {0} ({1})", module.Number, module);
                ScreenLogger.WriteLine("Setting output pressure to 0 for gauge module {0} ({1})", module.Number, module);

                // For each module the port is opened if needed, output is switched on, the
                // pressure is set to 0 with the configured timeout, and output is switched off
                // again.
                try
                {
                    if (!_gaugePort.IsOpen)
                    {
                        _gaugePort.Open();
                    }

                    PressureGaugeHelper.SetOutputControl(_gaugePort, _gaugeModel, module, PressureGaugeOutputState.On);
                    PressureGaugeHelper.SetOutputPressure(_gaugePort, _gaugeModel, module, 0, ApplicationSettingsManager.Instance.PressureGaugeSetPressureTimeout);
                    PressureGaugeHelper.SetOutputControl(_gaugePort, _gaugeModel, module, PressureGaugeOutputState.Off);
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to zero gauge module", ex);
                    ScreenLogger.WriteLine("Failed to zero gauge module: {0}", ex.Message);
                }
                finally
                {
                    // The port is closed after every module, so the next iteration reopens it.
                    _gaugePort.Close();
                    ScreenLogger.WriteLine(Strings.GeneralReady);
                }
            }
        }

        private void OnTAREModulesClicked(object sender, EventArgs args)
        {
            // Only the Pace1000 needs the selected module remembered, because taring on that model
            // reselects the active module.
            GaugeModule selectedModule = null;

            if (_gaugeModel == PressureGaugeModel.Pace1000)
            {
                selectedModule = _gaugeModulesComboBox.SelectedModule;
            }

            // A tare failure on one module is logged, and the loop carries on with the remaining
            // modules.
            foreach (var module in this._gaugeModules)
            {
                ScreenLogger.WriteLine("Performing TARE on {0} module {1} - {2}", _gaugeModel, module.Number, module);

                try
                {
                    if (_gaugeModel == PressureGaugeModel.Pace1000)
                    {
                        // On the Pace1000 each module is made active by its description before it
                        // is tared.
                        PressureGaugeHelper.SelectPace1000Module(_gaugePort, module.Description);
                    }

                    PressureGaugeHelper.TareModule(_gaugePort, _gaugeModel, module);
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to TARE gauge module", ex);
                    ScreenLogger.WriteLine("Failed to TARE gauge module: {0}", ex.Message);
                }
            }

            // The original module is reselected only if one was selected. A failure here is logged
            // but not rethrown.
            if (_gaugeModel == PressureGaugeModel.Pace1000 && selectedModule != null)
            {
                try
                {
                    PressureGaugeHelper.SelectPace1000Module(_gaugePort, selectedModule.Description);
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to restore selected module on Pace1000", ex);
                    ScreenLogger.WriteLine("Failed to restore selected module: {0}", ex.Message);
                }
            }
        }
        #endregion
        #endregion Private Methods

        #region Utilities
        /// <summary>
        /// Dumps system information to the logger and output console
        /// </summary>
        private void DumpSystemInformation()
        {
            try
            {
                // The version prints as major plus a two-digit minor, so version 3.5 reads "PCAT
                // V3.05", with a factory-mode suffix when that mode is active for this
                // fingerprint.
                var assemblyName = Assembly.GetExecutingAssembly().GetName();
                var infoMessage = string.Format("PCAT V{0}.{1:D2} {2}",
                    assemblyName.Version.Major, assemblyName.Version.Minor,
                    ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint) ? "(Factory Mode)" : string.Empty);

                ScreenLogger.WriteLine(infoMessage);
                _logger.Info(infoMessage);

                // The WMI query returns the OS caption. Only the first result is used, and when
                // there is none nothing is logged.
                var osInformation = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem")
                    .Get()
                    .Cast<ManagementObject>()
                    .Select(x => x.GetPropertyValue("Caption"))
                    .FirstOrDefault();

                if (osInformation != null)
                {
                    _logger.InfoFormat("{0}/ {1}", osInformation, Environment.OSVersion.VersionString);
                }
            }
            catch
            {
            }
        }
        #endregion Utilities
        #endregion Methods
    }
}
