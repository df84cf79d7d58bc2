/*
 * Drives a device over the form's shared `_serialPort` from test, read and configuration buttons.
 * Most handlers follow the same pattern: close the port, point it at a port name, open it, write
 * one command line, and read the reply with `OspreyCommandHelper.ReadResponse`. They echo both the
 * command and the reply to `DeviceLogger` and `ScreenLogger`, then close the port in `finally` so
 * the next command can reopen it. Some run on the calling thread, while the micro awake, sleep and
 * off tests copy the current selection into a parameter object and run on a new foreground thread.
 * `Common_TestRead` checks an external gauge against the sensor schema, and configuration pushes
 * directory server, APN and route code settings to the device.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

using log4net;

using Newtonsoft.Json;

using PCAT.ValvitixDirectory;
using PCAT.Commands;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.Controls;
using PCAT.Device;
using PCAT.Logging;
using PCAT.PortiaRouteCodes;
using PCAT.PressureGauge;
using PCAT.Settings;
using PCAT.UI;

namespace PCAT
{
    public partial class MainForm : Form
    {
        #region Test

        /// <summary>
        /// Sends a low calibration for one channel at 0.0 mbar on the calling thread, with the wait
        /// cursor shown. Success is judged only by the reply containing "RAW_SENSOR". Errors are
        /// logged and shown, not rethrown.
        /// </summary>
        void Common_PerformLowCal(int channel, string serialNumber, DeviceType deviceType)
        {
            DeviceLogger.WriteEmptyLine(serialNumber, deviceType);
            DeviceLogger.WriteLine(serialNumber, deviceType, Strings.CalibratingLowPressure);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.CalibratingLowPressure);

            try
            {
                Cursor = Cursors.WaitCursor;

                // Closing first matters because `SerialPort` refuses a `PortName` change while the
                // port is open. The same close, rename, open sequence appears throughout this
                // file.
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                // For example, with channel 2 the line is the `Osprey_Cal_Low` text followed by
                // "2,MBAR=0.0".
                string command = String.Format("{0}{1},MBAR=0.0", Commands_Osprey.Osprey_Cal_Low, channel);
                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                // This read gets a timeout argument of 4000, where the other reads in this file
                // pass 1000.
                string response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

                DeviceLogger.WriteLine(serialNumber, deviceType, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                string formatString = "CH:{0} {1} {2}";

                // `ToUpper` makes the match case-insensitive. Any reply without "RAW_SENSOR",
                // including an empty one, is reported as a failed low calibration.
                if (response.ToUpper().Contains("RAW_SENSOR"))
                {
                    DeviceLogger.WriteLine(serialNumber, deviceType, string.Format(formatString, channel, Strings.CalibrationSuccessful, "Low Cal"));
                    ScreenLogger.WriteLine(string.Format(formatString, channel, Strings.CalibrationSuccessful, "Low Cal"));
                }
                else
                {
                    DeviceLogger.WriteLine(serialNumber, deviceType, string.Format(formatString, channel, Strings.CalibrationFailed, "Low Cal"));
                    ScreenLogger.WriteLine(string.Format(formatString, channel, Strings.CalibrationFailed, "Low Cal"));
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Failed to calibrate low", ex);
                ScreenLogger.WriteLine(Strings.OperationFailedFormat, ex.Message);
            }
            finally
            {
                // Runs after success or an exception, so the port is released and the cursor
                // restored in both cases.
                _serialPort.Close();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the current serial number, port and triggering control into the argument object
        /// on the calling thread. A selection change after this call then cannot affect the running
        /// test. The work itself is done by `SendPanelTestCommand`.
        /// </summary>
        void Common_PerformTestMicroAwake(TestCommand testCommand, TestType testType, Control triggeredBy)
        {
            ThreadOperationWithTestCommandAndControl args = new ThreadOperationWithTestCommandAndControl()
            {
                DeviceSerial = _selectedSerialNumber,
                PortName = _selectedDevicePort,
                TestCommand = testCommand,
                TestType = testType,
                Control = triggeredBy
            };

            // `IsBackground = false` makes this a foreground thread, so the process stays alive
            // until the test finishes.
            Thread thread = new Thread(new ParameterizedThreadStart(SendPanelTestCommand)) { IsBackground = false, Name = "TestMicroAwake" };
            thread.Start(args);
        }

        /// <summary>
        /// Runs on the UI thread: a 2000 sleep plus a read with timeout 1000 block the form while
        /// the GPS test command is sent. A reply containing "TEST=GPS" means ready. Any other reply
        /// is reported as needing factory mode.
        /// </summary>
        void Common_TestGPSButtonClicked(object sender, EventArgs args)
        {
            TestCommand testCommand = Common_GetTestCommand("gps");
            string command = testCommand.CommandText;

            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, command);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(testCommand.SendingText);

            try
            {
                // Same effect as the unconditional `Close` used elsewhere; the port must be shut
                // before its name changes.
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }

                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);
                
                // artifical wait of 2 secs then try to read on serial port for 1 sec
                Thread.Sleep(2000);

                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
                _logger.InfoFormat(Strings.GeneralIncomingMessageFormat, response);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                if (response.ToUpper().Contains("TEST=GPS"))
                {
                    ScreenLogger.WriteLine(Strings.GeneralReady);
                }
                else
                {
                    ScreenLogger.WriteLine(Strings.GeneralFactoryModeRequired);
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Failed to run Test GPS command", ex);
                ScreenLogger.WriteLine("Failed to run Test GPS command: {0}", ex.Message);
            }
            finally
            {
                _serialPort.Close();
            }
        }

        /// <summary>
        /// Identical to the micro awake launcher except for the thread name; both hand off to
        /// `SendPanelTestCommand`.
        /// </summary>
        void Common_PerformTestMicroSleep(TestCommand testCommand, TestType testType, Control triggeredBy)
        {
            ThreadOperationWithTestCommandAndControl args = new ThreadOperationWithTestCommandAndControl()
            {
                DeviceSerial = _selectedSerialNumber,
                PortName = _selectedDevicePort,
                TestCommand = testCommand,
                TestType = testType,
                Control = triggeredBy
            };

            Thread thread = new Thread(new ParameterizedThreadStart(SendPanelTestCommand)) { IsBackground = false, Name = "TestMicroSleep" };
            thread.Start(args);
        }

        /// <summary>
        /// Launches `Common_TestMicroOffThreadProc` on a foreground thread. It uses the argument
        /// type without a triggering control.
        /// </summary>
        void Common_PerformMicroOff(TestCommand testCommand, TestType testType)
        {
            ThreadOperationWithCommandParameters args = new ThreadOperationWithCommandParameters()
            {
                DeviceSerial = _selectedSerialNumber,
                PortName = _selectedDevicePort,
                TestCommand = testCommand,
                TestType = testType
            };

            Thread thread = new Thread(new ParameterizedThreadStart(Common_TestMicroOffThreadProc)) { IsBackground = false, Name = "TestMicroOffThread" };
            thread.Start(args);
        }

        /// <summary>
        /// Worker thread body for the micro off test. It disables the test controls, sends the
        /// command, and keeps reading until a terminating reply arrives or 50 seconds pass. The
        /// controls are re-enabled in `finally`. UI updates go through `Invoke` because this code
        /// is not on the UI thread.
        /// </summary>
        void Common_TestMicroOffThreadProc(object parameter)
        {
            // `as` yields null for any other argument type. The method then reports an internal
            // error and returns before touching controls or the port.
            ThreadOperationWithCommandParameters args = parameter as ThreadOperationWithCommandParameters;

            if (args == null)
            {
                ScreenLogger.WriteLine(Strings.GeneralInternalApplicationError);
                _logger.Error("Could not convert thread proc parameter to required type");

                return;
            }

            // Paired with `SetTestControlStates(false, null)` in the `finally` below. That call
            // runs once the `try` is entered, whatever the outcome.
            SetTestControlStates(true, null);

            DeviceLogger.WriteEmptyLine(args.DeviceSerial, DeviceType.Osprey);
            DeviceLogger.WriteLine(args.DeviceSerial, DeviceType.Osprey, args.TestCommand.InfoText);
            DeviceLogger.WriteLine(args.DeviceSerial, DeviceType.Osprey, "Test Type={0}", args.TestType);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(args.TestCommand.InfoText);

            try
            {
                _serialPort.Close();
                _serialPort.PortName = args.PortName;
                _serialPort.Open();

                // This is the only handler in this file that sets `DtrEnable`, and it does so
                // after opening the port.
                _serialPort.DtrEnable = true;
                _serialPort.WriteLine(args.TestCommand.CommandText);

                // The moment the command went out. The loop and the timeout check below both
                // measure a 50 second deadline from it.
                DateTime startTime = DateTime.UtcNow;

                // `Invoke` runs `UpdateProgress` on the UI thread and blocks until it has run. The
                // loop passes 2 on each empty read, and 100 is passed once the loop ends.
                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                DeviceLogger.WriteLine(args.DeviceSerial, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, args.TestCommand.CommandText);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, args.TestCommand.CommandText);

                string response = string.Empty;

                // The loop body runs at least once. `continue` in a do-while jumps to the
                // condition, so empty reads still face the deadline. The condition stops on a
                // reply containing "CSS" or "FE6" (case-sensitive), or once more than 50 seconds
                // have passed since `startTime`. A silent device therefore produces repeated empty
                // reads until the deadline.
                do
                {
                    response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    if (string.IsNullOrEmpty(response))
                    {
                        Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                        continue;
                    }

                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                    DeviceLogger.WriteLine(args.DeviceSerial, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());

                    // A reply containing "failed" or "invalid command", in any case, ends the loop
                    // at once instead of waiting for the deadline.
                    if (response.ToLower().Contains("failed") || response.ToLower().Contains("invalid command"))
                    {
                        break;
                    }
                }
                while (!response.Contains("CSS") && !response.Contains("FE6") && startTime.AddSeconds(50) >= DateTime.UtcNow);

                Invoke(new UpdateProgressDelegate(UpdateProgress), 100);

                // Reads the clock again. This is true when more than 50 seconds have elapsed by
                // now, the case where the loop ran out of time.
                if (startTime.AddSeconds(50) < DateTime.UtcNow)
                {
                    _logger.Error(Strings.GeneralRequestTimedOut);
                    DeviceLogger.WriteLine(args.DeviceSerial, DeviceType.Osprey, Strings.GeneralRequestTimedOut);
                    ScreenLogger.WriteLine(Strings.GeneralRequestTimedOut);
                }

                // `response` holds whichever read ended the loop, and is possibly empty after a
                // timeout. Only a reply containing "TEST=MICRO_OFF" marks the device disconnected.
                if (response.ToUpper().Contains("TEST=MICRO_OFF"))
                {
                    DeviceDisconnected();

                    ScreenLogger.WriteLine(Strings.GeneralTurnedOff);
                    ScreenLogger.NewLine();
                    ScreenLogger.WriteLine(Strings.GeneralRecordReadings);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including failure to open the port, is reported as the serial
                // port not responding.
                _logger.Error(Strings.GeneralSerialPortNotResponding, ex);
                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
            }
            finally
            {
                SetTestControlStates(false, null);

                _serialPort.Close();
            }
        }

        /// <summary>
        /// Sends the factory mode off command on the UI thread with the wait cursor shown. A reply
        /// containing "POWER DOWN IN" marks the device disconnected. Any other reply is treated as
        /// ready.
        /// </summary>
        void Common_FactoryModeOffClicked(object sender, EventArgs args)
        {
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.UnitSendingFactoryModeOff);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.UnitSendingFactoryModeOff);

            // Matches the name case-insensitively. No match gives null, handled below. More than
            // one match makes `SingleOrDefault` throw, and that happens before the `try` block.
            TestCommand testCommand = _testCommands.Unit.Where(x => x.Name.ToLower() == "factory_mode_off").SingleOrDefault();

            if (testCommand == null)
            {
                string errorMessage = "Could not find factory_mode_off command in TestCommands file";
                _logger.Error(errorMessage);
                ScreenLogger.WriteLine(errorMessage);

                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                _serialPort.Close();
                // Takes the port name from the `_ospreyComPort` text box, not from
                // `_selectedDevicePort` as the other handlers do.
                _serialPort.PortName = _ospreyComPort.Text;
                _serialPort.Open();

                _serialPort.WriteLine(testCommand.CommandText);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, testCommand.CommandText);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, testCommand.CommandText);

                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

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
                _logger.Error("Failed to set factory mode OFF", ex);
                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
            }
            finally
            {
                _serialPort.Close();
                
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads one channel's sensor and the external gauge, and returns true when the sensor lies
        /// within the schema tolerance of the gauge. It throws when no schema matches the sensor
        /// address. It returns false without judging the sensor when the gauge pressure is outside
        /// the allowed test band.
        /// </summary>
        private bool Common_TestRead(int channelNumber)
        {
            // The schema is found by the address of the sensor stored at index `channelNumber`. A
            // duplicate address makes `SingleOrDefault` throw.
            SensorSchema schema = Program.SensorSchemas.Sensors.Where(x => x.Address == _connectedDeviceSensorDetails[channelNumber].Address).SingleOrDefault();

            if (schema == null)
            {
                throw new Exception(string.Format("Could not find the device's sensor schema: address={0}", _connectedDeviceSensorDetails[channelNumber].Address));
            }

            // This method only closes both ports and sets their names. It never opens them itself
            // before passing them to the read helpers.
            _serialPort.Close();
            _serialPort.PortName = _selectedDevicePort;

            _gaugePort.Close();
            _gaugePort.PortName = _gaugeComPort.Text;

            // Channel 1 is logged as `Osprey` under the selected serial number. Any other channel
            // is logged as `Minarc` under the serial typed in `_mcaSerialNumberTextBox`.
            DeviceType deviceType = (channelNumber == 1) ? DeviceType.Osprey : DeviceType.Minarc;
            string channelSerialNumber = (channelNumber == 1) ? _selectedSerialNumber : _mcaSerialNumberTextBox.Text;

            DeviceLogger.WriteEmptyLine(channelSerialNumber, deviceType);
            DeviceLogger.WriteLine(channelSerialNumber, deviceType, "Performing Sensor Test Read");

            // The band is `TestPressure` plus or minus `TestReadPressureThreshold` percent,
            // compared in millibar below. Example: `TestPressure` 1000 with threshold 5 gives
            // 1000/100*5 = 50, so 950 to 1050 mbar.
            var pressureGaugeLimits = new
            {
                min = schema.TestPressure - ((schema.TestPressure / 100d) * ApplicationSettingsManager.Instance.TestReadPressureThreshold),
                max = schema.TestPressure + ((schema.TestPressure / 100d) * ApplicationSettingsManager.Instance.TestReadPressureThreshold)
            };

            // The sensor is read before the gauge; both readings come before any limit check.
            PressureReading sensorReading = Osprey.ReadPressure(_serialPort, channelNumber);

            double pressureGaugeReading = PressureGaugeHelper.ReadPressure(_gaugePort, _gaugeModel, _gaugeModulesComboBox.SelectedModule);
            UnitOfMeasurementId pressureGaugeUnitOfMeasurement = PressureGaugeHelper.GetCurrentPaceModuleUnit(_gaugePort, _gaugeModel, _gaugeModulesComboBox.SelectedModuleNumber);

            // The range check is done in millibar whatever unit the gauge module reports.
            double pressureGaugeReadingInMilliBar = UnitOfMeasurementConverter.ConvertPressure(pressureGaugeReading, pressureGaugeUnitOfMeasurement, UnitOfMeasurementId.Millibar);

            if (pressureGaugeReadingInMilliBar < pressureGaugeLimits.min || pressureGaugeReadingInMilliBar > pressureGaugeLimits.max)
            {
                // The message shows the raw gauge reading in the gauge's own unit, with both
                // limits converted back to that unit so all three numbers share one abbreviation.
                string statusText = string.Format("The pressure being used for the test read ({0:F3} {3}) is not acceptable. Pressure must be between {1:F3} and {2:F3} {3}",
                    pressureGaugeReading,
                    UnitOfMeasurementConverter.ConvertPressure(pressureGaugeLimits.min, UnitOfMeasurementId.Millibar, pressureGaugeUnitOfMeasurement),
                    UnitOfMeasurementConverter.ConvertPressure(pressureGaugeLimits.max, UnitOfMeasurementId.Millibar, pressureGaugeUnitOfMeasurement),
                    pressureGaugeUnitOfMeasurement.GetAbbreviation());

                ScreenLogger.WriteLine(statusText);
                DeviceLogger.WriteLine(channelSerialNumber, deviceType, statusText);

                return false;
            }

            // Mutates the sensor reading into the gauge's unit, so the comparison and the report
            // below use a single unit.
            if (sensorReading.UnitOfMeasurement != pressureGaugeUnitOfMeasurement)
            {
                sensorReading.Pressure = UnitOfMeasurementConverter.ConvertPressure(sensorReading.Pressure, sensorReading.UnitOfMeasurement, pressureGaugeUnitOfMeasurement);
                sensorReading.UnitOfMeasurement = pressureGaugeUnitOfMeasurement;

                ScreenLogger.WriteLine(Strings.UnitUnitOfMeasurementMismatchNote);
                DeviceLogger.WriteLine(channelSerialNumber, deviceType, Strings.UnitUnitOfMeasurementMismatchNote);
            }

            // set the testLimits
            double targetMin = pressureGaugeReadingInMilliBar - schema.ThresholdLimit;
            // The target band is the gauge's millibar reading plus or minus
            // `schema.ThresholdLimit`, used here as millibar. Example: gauge 1000 mbar with limit
            // 2 gives 998 to 1002 mbar.
            double targetMax = pressureGaugeReadingInMilliBar + schema.ThresholdLimit;

            // Moves the band into the gauge's unit to match the converted sensor reading. For
            // instance, 998 to 1002 mbar becomes 0.998 to 1.002 when the gauge reports bar.
            if (pressureGaugeUnitOfMeasurement != UnitOfMeasurementId.Millibar)
            {
                targetMin = UnitOfMeasurementConverter.ConvertPressure(targetMin, UnitOfMeasurementId.Millibar, pressureGaugeUnitOfMeasurement);
                targetMax = UnitOfMeasurementConverter.ConvertPressure(targetMax, UnitOfMeasurementId.Millibar, pressureGaugeUnitOfMeasurement);
            }

            // The error band is only reported. It receives the raw gauge reading and the
            // unit-converted sensor reading, and plays no part in `pass`.
            string errorBand = Osprey.CalculateErrorBand(schema, pressureGaugeReading, sensorReading);

            // Both ends are inclusive, so a reading exactly at `targetMin` or `targetMax` passes.
            bool pass = sensorReading.Pressure >= targetMin && sensorReading.Pressure <= targetMax;

            // Placeholder {4} is the shared unit for gauge, sensor and band. {5} is the channel,
            // {6} the pass or fail text and {7} the error band.
            string formattedText = string.Format("CH:{5} {6}. Gauge: {0:F3} {4}, Sensor: {1:F3} {4}, Acceptable Range: {2:F3} to {3:F3} {4}. Error band: {7}",
                pressureGaugeReading,
                sensorReading.Pressure,
                targetMin,
                targetMax,
                pressureGaugeUnitOfMeasurement.GetAbbreviation(),
                channelNumber,
                pass ? Strings.SensorTestPassed : Strings.SensorTestFailed,
                errorBand
                );

            DeviceLogger.WriteLine(channelSerialNumber, deviceType, formattedText);
            ScreenLogger.WriteLine(formattedText);

            return pass;
        }

        /// <summary>
        /// Sends the new battery command only after the user answers Yes. Any other answer does
        /// nothing. The reply is logged but not checked.
        /// </summary>
        void Common_NewBatteryClicked(object sender, EventArgs args)
        {
            if (MessageBoxes.Question("Have you replaced the battery?") == DialogResult.Yes)
            {
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.OspreySendingNewBattery);
                
                ScreenLogger.NewLine();
                ScreenLogger.WriteLine(Strings.OspreySendingNewBattery);

                try
                {
                    _serialPort.Close();
                    _serialPort.PortName = _selectedDevicePort;
                    _serialPort.Open();

                    string command = Commands_Osprey.Osprey_New_Battery;

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    _serialPort.WriteLine(command);

                    string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                }
                catch (Exception ex)
                {
                    _logger.Error(Strings.GeneralSerialPortNotResponding, ex);
                    ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
                }
                finally
                {
                    _serialPort.Close();

                    // this is sent after the device actually completes sending a ready so
                    //  we manually set it here

                    ScreenLogger.WriteLine(Strings.GeneralReady);
                }
            }
        }
        #endregion

        #region Read Information

        /// <summary>
        /// Sends an instant read for channel 1 only and logs the reply without parsing it. The bare
        /// `catch` discards the exception details, so only the generic not-responding message is
        /// logged.
        /// </summary>
        void Common_ReadInternalSensorPressure(object sender, EventArgs args)
        {
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.OspreySendingInstantRead);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.OspreySendingInstantRead);

            try
            {
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                string command = string.Format(Commands_Osprey.ReadChannelFormat, 1);
                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
            }
            catch
            {
                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
                _logger.Error(Strings.GeneralSerialPortNotResponding);
            }
            finally
            {
                _serialPort.Close();
            }
        }
        #endregion

        #region Configuration

        /// <summary>
        /// Configures device communications on the UI thread. It first looks up server and APN
        /// settings from the directory and writes SERVER1, SERVER2, APN1 and APN2 in that order. It
        /// then looks up and sends the route code. Replies to these commands are logged but never
        /// checked.
        /// </summary>
        void Common_ConfigureSettingsButtonClicked(object sender, EventArgs args)
        {
            // Returns before the controls are disabled or the port is touched, so there is nothing
            // to undo.
            if (!Connectivity.InternetAvailable)
            {
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.FactoryNoInternetConnection);
                ScreenLogger.WriteLine(Strings.FactoryNoInternetConnection);

                return;
            }

            SetTestControlStates(true, null);

            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.ConfiguringDeviceCommSettings);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.ConfiguringDeviceCommSettings);

            try
            {
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                // The port is opened before the directory lookup and stays open through both
                // network calls below.
                _serialPort.Open();

                ScreenLogger.WriteLine(Strings.DirectoryLookingUpCustomerInformation);

                DirectoryServerInformation directoryServerInformation = DirectoryHelper.LookupDirectoryServerInformation(_selectedSerialNumber);

                // When the lookup fails, the server and APN commands are skipped and a warning is
                // shown. The route code lookup below still runs.
                if (directoryServerInformation.LookupSuccessful)
                {
                    WriteCommunicationsInformationToDeviceLog(directoryServerInformation);

                    // Server 1
                    string command = string.Format(Commands_Osprey.Server1Format,
                        directoryServerInformation.Server1.Url,
                        directoryServerInformation.Server1.Port,
                        directoryServerInformation.Server1.Hq,
                        directoryServerInformation.Server1.Ssl);

                    ScreenLogger.WriteLine("Configuring SERVER1");

                    _serialPort.WriteLine(command);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                    // Server 2
                    command = string.Format(Commands_Osprey.Server2Format,
                        directoryServerInformation.Server2.Url,
                        directoryServerInformation.Server2.Port,
                        directoryServerInformation.Server2.Hq,
                        directoryServerInformation.Server2.Ssl);

                    ScreenLogger.WriteLine("Configuring SERVER2");

                    _serialPort.WriteLine(command);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                    // APN 1
                    command = string.Format(Commands_Osprey.ApnFormat,
                        1,
                        directoryServerInformation.Apn1.Apn,
                        directoryServerInformation.Apn1.Username,
                        directoryServerInformation.Apn1.Password,
                        directoryServerInformation.Apn1.Dns1,
                        directoryServerInformation.Apn1.Dns2);

                    // Both APN commands use `ApnFormat`. The leading argument, 1 here and 2 below,
                    // picks the slot; it is followed by APN, username, password and two DNS
                    // values.
                    ScreenLogger.WriteLine("Configuring APN1");

                    _serialPort.WriteLine(command);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                    // APN 2
                    command = string.Format(Commands_Osprey.ApnFormat,
                        2,
                        directoryServerInformation.Apn2.Apn,
                        directoryServerInformation.Apn2.Username,
                        directoryServerInformation.Apn2.Password,
                        directoryServerInformation.Apn2.Dns1,
                        directoryServerInformation.Apn2.Dns2);

                    ScreenLogger.WriteLine("Configuring APN2");

                    _serialPort.WriteLine(command);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                }
                else
                {
                    string errorMessage = string.Format("Failed to get server information for device from the Directory: {0}", directoryServerInformation.ErrorInformation);

                    _logger.Error(errorMessage);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, errorMessage);

                    ScreenLogger.WriteLine(errorMessage);

                    MessageBox.Show(errorMessage, "Warning! Device Has Not Been Configured", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ScreenLogger.NewLine();
                }

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DirectoryLookingUpRouteCode);
                ScreenLogger.WriteLine(Strings.DirectoryLookingUpRouteCode);

                string routeCodeValue = string.Empty;

                // The service URL comes from settings and is set before the call. `using` disposes
                // the service proxy afterwards.
                using (PortiaMessageRoutes pmr = new PortiaMessageRoutes())
                {
                    pmr.Url = ApplicationSettingsManager.Instance.DirectoryDeviceRouteCodeLookupUrl;
                    routeCodeValue = pmr.GetRoutingCode(_selectedSerialNumber);
                }

                // An empty or null route code becomes "0", which the check below rejects as
                // invalid.
                if (string.IsNullOrEmpty(routeCodeValue))
                {
                    // default to dummy value
                    routeCodeValue = "0";
                }

                // Example: "17" is sent as-is, while "0" or "-3" is reported as an invalid route
                // code. Non-numeric text makes `Convert.ToInt32` throw, and the outer `catch`
                // reports that as a directory lookup failure.
                if (Convert.ToInt32(routeCodeValue) > 0)
                {
                    string command = string.Format(Commands_Osprey.SetRouteCodeFormat, routeCodeValue);

                    _serialPort.WriteLine(command);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, command);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                    string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, response.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                }
                else
                {
                    _logger.InfoFormat("Invalid route code returned from directory: {0}", routeCodeValue);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DirectoryInvalidRouteCode);

                    MessageBoxes.ErrorBox(Strings.DirectoryInvalidRouteCode);

                    ScreenLogger.WriteLine(Strings.DirectoryInvalidRouteCode);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.DirectoryDeviceInformationLookupFailed, ex);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DirectoryDeviceInformationLookupFailedFormat, ex.Message);

                ScreenLogger.WriteLine(Strings.DirectoryDeviceInformationLookupFailedFormat, ex.Message);
            }
            finally
            {
                // Runs whatever happened above: the port is closed, the test controls are
                // re-enabled, and Ready is written even after an error.
                _serialPort.Close();

                SetTestControlStates(false, null);

                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
        }
        #endregion
    }
}
