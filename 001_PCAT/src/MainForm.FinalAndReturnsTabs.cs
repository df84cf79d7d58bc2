/*
 * Event handlers for an Osprey device's Final and Returns test tabs, all on the main form. Each
 * handler does one of two things. It may talk to the unit directly over the shared `_serialPort`
 * or `_threadPort`, opened on `_selectedDevicePort`. Or it may pack `_selectedSerialNumber`, the
 * port name and a result control into a parameter object and start a foreground worker thread.
 * Most direct handlers disable the test controls with `SetTestControlStates(true)` and re-enable
 * them with `false` when done. Results are mirrored across tabs: pass/fail images are copied from
 * one tab's picture box to the other's, and each locale combo box updates its twin. Outgoing and
 * incoming traffic is written to the per-device log and the on-screen log, and failures also go to
 * `_logger`.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PCAT.Commands;
using PCAT.Core;
using PCAT.Logging;
using PCAT.Settings;
using PCAT.UI;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;

namespace PCAT
{
    using System.Management;
    using System.Windows.Forms;

    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Osprey Testing

        /// <summary>
        /// Writes the communications settings from `info` into this device's log, framed by a blank
        /// line before and after. Both server entries and both APN entries are written field by
        /// field. A non-empty password is logged as eight asterisks and an empty or null one as an
        /// empty string, so the actual value never reaches the log.
        /// </summary>
        private void WriteCommunicationsInformationToDeviceLog(ValvitixDirectory.DirectoryServerInformation info)
        {
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(
                _selectedSerialNumber,
                DeviceType.Osprey,
                "The following communications settings will be set for this device...");
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server1.Url:    {0}", info.Server1.Url);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server1.Port:   {0}", info.Server1.Port);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server1.Hq:     {0}", info.Server1.Hq);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server1.Ssl:    {0}", info.Server1.Ssl);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server2.Url:    {0}", info.Server2.Url);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server2.Port:   {0}", info.Server2.Port);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server2.Hq:     {0}", info.Server2.Hq);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Server2.Ssl:    {0}", info.Server2.Ssl);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn1.Apn:       {0}", info.Apn1.Apn);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn1.Username:  {0}", info.Apn1.Username);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn1.Password:  {0}", string.IsNullOrEmpty(info.Apn1.Password) ? string.Empty : "********");
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn1.Dns1:      {0}", info.Apn1.Dns1);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn1.Dns2:      {0}", info.Apn1.Dns2);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn2.Apn:       {0}", info.Apn2.Apn);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn2.Username:  {0}", info.Apn2.Username);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn2.Password:  {0}", string.IsNullOrEmpty(info.Apn2.Password) ? string.Empty : "********");
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn2.Dns1:      {0}", info.Apn2.Dns1);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Apn2.Dns2:      {0}", info.Apn2.Dns2);
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
        }


        /// <summary>
        /// Runs orientation calibration for channel 1 on the UI thread, with a wait dialog open for
        /// the duration. The Final image is set to failed before the call, so only a `true` result
        /// from `OrientationCal` turns it to passed. The Returns tab image is then copied from the
        /// Final one.
        /// </summary>
        private void Common_OrientationCalButtonClicked(object sender, EventArgs args)
        {
            _finalOrientationCalImage.Image = Images.TestFailed;
            SetTestControlStates(true);

            var indicator = new WaitIndicator();

            WaitDialogShow(indicator, "Orientation Calibration");

            _finalOrientationCalImage.Image = OrientationCal(DeviceType.Osprey, 1) ? Images.TestPassed : Images.TestFailed;
            _returnsOrientationCalImage.Image = _finalOrientationCalImage.Image;

            WaitDialogClose(indicator);

            SetTestControlStates(false);
        }

        private void Common_TestReadButtonClicked(object sender, EventArgs args)
        {
            // Both the unit and final images start as failed. If `Common_TestRead` throws, they
            // stay failed, and the two Returns images keep whatever they showed before, because
            // the copy lines are skipped.
            _unitTestReadImage.Image = _finalTestReadImage.Image = Images.TestFailed;
            SetTestControlStates(true);

            try
            {
                // Reads pressure for channel 1. One result sets the unit and final images, and
                // both Returns images then copy the unit image.
                _unitTestReadImage.Image = _finalTestReadImage.Image = Common_TestRead(1) ? Images.TestPassed : Images.TestFailed;

                _returnsTestReadImage1.Image = _unitTestReadImage.Image;
                _returnsTestReadImage2.Image = _unitTestReadImage.Image;
            }
            catch (Exception e)
            {
                _logger.Error("Failed to read pressure from device", e);
                ScreenLogger.WriteLine("Failed to read pressure from device: {0}", e.Message);
            }
            finally
            {
                // Closes both the device port and the gauge port whether or not the read
                // succeeded. This leaves neither open for the next handler that reopens them.
                _serialPort.Close();
                _gaugePort.Close();

                SetTestControlStates(false);
            }
        }

        private void Common_CalAndTestButtonClicked(object sender, EventArgs args)
        {
            // Preset to failed so that only a `true` return from `CalAndTest` for channel 1 shows
            // passed. The Returns tab image then mirrors the result.
            _finalCalAndTestImage.Image = Images.TestFailed;

            _finalCalAndTestImage.Image = CalAndTest(1) ? Images.TestPassed : Images.TestFailed;

            _returnsCalAndTestImage.Image = _finalCalAndTestImage.Image;
        }

        /// <summary>
        /// Sends the power-down command on a freshly opened `_serialPort` and decides from the
        /// reply whether the unit is going off. The port is closed after the try/catch, so it runs
        /// on both the success and failure paths.
        /// </summary>
        private void Common_PowerDownButtonClicked(object sender, EventArgs args)
        {
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.OspreySendingPowerDown);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.OspreySendingPowerDown);

            try
            {
                // Closing first lets the port name be changed. The name can only be set while the
                // port is closed, and the selected device may have moved to a different port.
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }

                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                string cmd = Commands_Osprey.Osprey_Power_Down;

                _serialPort.WriteLine(cmd);

                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.GeneralOutgoingMessageFormat,
                    cmd);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);

                // Waits for the reply with a timeout argument of 1000. The raw reply goes to
                // `_logger`, and trimmed copies go to the device and screen logs.
                var response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                _logger.InfoFormat(Strings.GeneralIncomingMessageFormat, response);
                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.GeneralIncomingMessageFormat,
                    response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                // Lower-casing makes the check case-insensitive. For example, "Power Down In 5"
                // contains "power down in" and so marks the device disconnected. Any other reply
                // just reports ready.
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
            catch (Exception e)
            {
                _logger.Error("Failed to send power down command", e);
                ScreenLogger.WriteLine("Failed to send power down command: {0}", e.Message);
            }

           _serialPort.Close();
        }

        /// <summary>
        /// Looks up the clear_errors test command and runs it on a new foreground thread through
        /// `SendPanelTestCommand`. If no command is found, the handler returns without any message.
        /// The catch only covers building and starting the thread; an exception thrown inside the
        /// thread body is not caught here.
        /// </summary>
        private void Common_ClearErrorLogButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var testCmd = Common_GetTestCommand("clear_errors");

                if (testCmd == null)
                {
                    return;
                }

                // `sender` is cast directly to `Control`, so a sender that is not a `Control`
                // throws `InvalidCastException` and ends in the catch below. The parameter object
                // gives the worker thread the serial number, port and command as they were at
                // click time.
                var threadInfo = new ThreadOperationWithTestCommandAndControl
                                     {
                                         DeviceSerial = _selectedSerialNumber,
                                         PortName = _selectedDevicePort,
                                         TestCommand = testCmd,
                                         TestType =
                                             TestType
                                             .Panel,
                                         Control =
                                             (Control
                                              )sender
                                     };

                // `IsBackground = false` makes this a foreground thread, so the process keeps
                // running until the command finishes, even if the form closes.
                new Thread(SendPanelTestCommand) { IsBackground = false, Name = "clear_errors" }.Start(threadInfo);
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Runs high calibration on channel 1 using the Final tab text box. The text is passed as
        /// typed, with no parsing here. Any failure is shown in an error box, and the finally block
        /// always re-enables the test controls.
        /// </summary>
        private void Final_HighCalButtonClicked(object sender, EventArgs args)
        {
            try
            {
                SetTestControlStates(true);

                DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Performing final test high cal.");
                ScreenLogger.NewLine();
                ScreenLogger.WriteLine("Performing final test high cal");

                Common_PerformHighCal(1, _finalHighCalTextBox.Text);
            }
            catch (Exception e)
            {
                MessageBoxes.ErrorBox("Final test high calibration failed: {0}", e.Message);
            }
            finally
            {
                SetTestControlStates(false);
            }
        }

        /// <summary>
        /// Runs the micro_awake command as a Final test. `sender as Control` yields null for a
        /// non-Control sender rather than throwing. A missing command makes the handler return
        /// silently.
        /// </summary>
        private void Final_MicroAwakeButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var command = Common_GetTestCommand("micro_awake");

                if (command == null)
                {
                    return;
                }

                Common_PerformTestMicroAwake(command, TestType.Final, sender as Control);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Looks up the micro_sleep command and hands it to the same helper the awake button uses,
        /// with the Final test type and the sender as the control.
        /// </summary>
        private void Final_TestMicroSleepButtonClicked(object sender, EventArgs args)
        {
            try
            {
                TestCommand command = Common_GetTestCommand("micro_sleep");

                if (command == null)
                {
                    return;
                }

                Common_PerformTestMicroAwake(command, TestType.Final, sender as Control);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Runs micro_off as a Final test. Unlike the awake and sleep handlers, no control is
        /// passed to the helper.
        /// </summary>
        private void Final_TestMicroOffButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var command = Common_GetTestCommand("micro_off");

                if (command == null)
                {
                    return;
                }

                Common_PerformMicroOff(command, TestType.Final);
            }
            catch (Exception e)
            {
                _logger.Error("Micro Off command failed", e);
                ScreenLogger.WriteLine("Micro Off command failed: {0}", e.Message);
            }
        }

        /// <summary>
        /// Sets the device's country from the Final tab combo box. `SelectedItem` is read before
        /// the try block, so this handler expects an item to be selected. A name missing from the
        /// configured `Locales` list is only logged and never sent to the device.
        /// </summary>
        private void Final_LocaleSelectionChangeCommitted(object sender, EventArgs args)
        {
            string country = _finalLocaleComboBox.SelectedItem.ToString();

            if (ApplicationSettingsManager.Instance.Locales.Contains(country))
            {
                try
                {
                    // Close, rename, then open ensures the command goes to the currently selected
                    // device port.
                    _serialPort.Close();
                    _serialPort.PortName = _selectedDevicePort;
                    _serialPort.Open();

                    string cmd = string.Format(Commands_Osprey.SetCountryFormat, country);

                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);
                    DeviceLogger.WriteLine(
                        _selectedSerialNumber,
                        DeviceType.Osprey,
                        Strings.GeneralOutgoingMessageFormat,
                        cmd);

                    _serialPort.WriteLine(cmd);

                    // Waits with a timeout argument of 2000 and then parses the reply into named
                    // parameters.
                    var response = OspreyCommandHelper.ReadResponse(_serialPort, 2000);

                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                    DeviceLogger.WriteLine(
                        _selectedSerialNumber,
                        DeviceType.Osprey,
                        Strings.GeneralIncomingMessageFormat,
                        response.Trim());

                    var res = new OspreyResponse(response);

                    if (res.ContainsParameter("COUNTRY"))
                    {
                        // Case-insensitive comparison: setting "us" and receiving COUNTRY=US gives
                        // 0, which counts as success. A reply with no COUNTRY parameter is
                        // reported as invalid instead.
                        if (string.Compare(res["COUNTRY"], country, true) == 0)
                        {
                            ScreenLogger.WriteLine("Device's locale successfully set to {0}", country);
                            DeviceLogger.WriteLine(
                                _selectedSerialNumber,
                                DeviceType.Osprey,
                                "Device's locale successfully set to {0}",
                                country);
                        }
                        else
                        {
                            ScreenLogger.WriteLine("Failed to set locale; response does not match locale to set");
                            DeviceLogger.WriteLine(
                                _selectedSerialNumber,
                                DeviceType.Osprey,
                                "Failed to set locale; response does not match locale to set");
                        }
                    }
                    else
                    {
                        ScreenLogger.WriteLine("Invalid response received from device; COUNTRY parameter not present");
                        DeviceLogger.WriteLine(
                            _selectedSerialNumber,
                            DeviceType.Osprey,
                            "Invalid response received from device; COUNTRY parameter not present");
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error("Failed to set device's locale", exception);
                    ScreenLogger.WriteLine("Failed to set device's locale: {0}", exception.Message);
                }
                finally
                {
                    _serialPort.Close();
                    // Mirrors the choice on the Returns tab combo box. Setting `SelectedItem` in
                    // code does not raise `SelectionChangeCommitted`, which WinForms raises only
                    // for user changes, so the two locale handlers do not trigger each other. The
                    // mirror happens even if the device rejected the locale or the send failed.
                    _returnsLocaleComboBox.SelectedItem = country;
                }
            }
            else
            {
                ScreenLogger.WriteLine(Strings.FinalInvalidLocalFormat, country);
                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.FinalInvalidLocalFormat,
                    country);
            }
        }

        /// <summary>
        /// Starts the full self-test on a foreground thread for the selected device. The Final
        /// full-test image is passed as the picture box for the thread procedure to update, with
        /// `TestType.Final`. Only errors in creating or starting the thread are caught here.
        /// </summary>
        private void Final_FullTestButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var threadProcessParameters = new ThreadOperationWithPictureBoxControl
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    PictureBox = _finalFullSelfTestImage,
                    TestType = TestType.Final
                };

                new Thread(FullSelfTestThreadProc)
                    {
                        IsBackground = false,
                        Name = "FinalFullSelftTestThread"
                    }
                    .Start(threadProcessParameters);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine(exception.Message);
                _logger.Error("Error encountered while running full selftest", exception);
            }
        }

        /// <summary>
        /// Runs low calibration for channel 1 on the UI thread. This handler does not catch
        /// exceptions or toggle the test controls itself.
        /// </summary>
        private void Final_OnCalLowButtonClicked(object sender, EventArgs args)
        {
            Common_PerformLowCal(1, _selectedSerialNumber, DeviceType.Osprey);
        }

        /// <summary>
        /// Same thread pattern as clear errors, but with the test_returns command and thread name.
        /// It is sent as a Panel test, and the clicked control is passed for the worker to use.
        /// </summary>
        private void Returns_CurrentTestsButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var cmd = Common_GetTestCommand("test_returns");

                if (cmd == null)
                {
                    return;
                }

                var threadInfo = new ThreadOperationWithTestCommandAndControl
                                     {
                                                 DeviceSerial = _selectedSerialNumber,
                                                 PortName = _selectedDevicePort,
                                                 TestCommand = cmd,
                                                 TestType = TestType.Panel,
                                                 Control = (Control) sender
                                     };

                new Thread(SendPanelTestCommand)
                    {
                        IsBackground = false,
                        Name = "ReturnsTest"
                    }
                    .Start(threadInfo);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
        }

        /// <summary>
        /// Runs the full self-test from the Returns tab through the same thread procedure as the
        /// Final tab. The WithMCA image is the target picture box, and `TestType` is set to
        /// `Final`.
        /// </summary>
        private void Returns_FullTestButtonClicked(object sender, EventArgs args)
        {
            try
            {
                var threadInfo = new ThreadOperationWithPictureBoxControl
                                     {
                                                 DeviceSerial = _selectedSerialNumber,
                                                 PortName = _selectedDevicePort,
                                                 PictureBox = _returnsFullSelfTestWithMCAImage,
                                                 TestType = TestType.Final
                                     };

                new Thread(FullSelfTestThreadProc)
                    {
                        IsBackground = false,
                        Name = "ReturnsFullSelftTestThread"
                    }
                    .Start(threadInfo);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine(exception.Message);
                _logger.Error("Error encountered while running full selftest", exception);
            }
        }

        /// <summary>
        /// Same flow as the Final high-cal handler for channel 1, but it reads the Returns tab text
        /// box and logs different messages.
        /// </summary>
        private void Returns_HighCalButtonClicked(object sender, EventArgs args)
        {
            try
            {
                SetTestControlStates(true);

                DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Performing high cal.");
                ScreenLogger.NewLine();
                ScreenLogger.WriteLine("Performing high cal");

                Common_PerformHighCal(1, _returnsHighCalTextBox.Text);
            }
            catch (Exception exception)
            {
                MessageBoxes.ErrorBox("Failed to perform high calibration on sensor: {0}", exception.Message);
            }
            finally
            {
                SetTestControlStates(false);
            }
        }

        /// <summary>
        /// Same locale flow as the Final handler, except that this one also disables the test
        /// controls during the exchange. In its finally block it mirrors the chosen country back to
        /// the Final tab combo box.
        /// </summary>
        private void Returns_LocaleSelectionChangeCommitted(object sender, EventArgs args)
        {
            string country = _returnsLocaleComboBox.SelectedItem.ToString();

            if (ApplicationSettingsManager.Instance.Locales.Contains(country))
            {
                try
                {
                    SetTestControlStates(true);

                    _serialPort.Close();
                    _serialPort.PortName = _selectedDevicePort;
                    _serialPort.Open();

                    string cmd = string.Format(Commands_Osprey.SetCountryFormat, country);

                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);
                    DeviceLogger.WriteLine(
                        _selectedSerialNumber,
                        DeviceType.Osprey,
                        Strings.GeneralOutgoingMessageFormat,
                        cmd);

                    _serialPort.WriteLine(cmd);

                    var response = OspreyCommandHelper.ReadResponse(_serialPort, 2000);

                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
                    DeviceLogger.WriteLine(
                        _selectedSerialNumber,
                        DeviceType.Osprey,
                        Strings.GeneralIncomingMessageFormat,
                        response.Trim());

                    var res = new OspreyResponse(response);

                    if (res.ContainsParameter("COUNTRY"))
                    {
                        if (string.Compare(res["COUNTRY"], country, true) == 0)
                        {
                            ScreenLogger.WriteLine("Device's locale successfully set to {0}", country);
                            DeviceLogger.WriteLine(
                                _selectedSerialNumber,
                                DeviceType.Osprey,
                                "Device's locale successfully set to {0}",
                                country);
                        }
                        else
                        {
                            ScreenLogger.WriteLine("Failed to set locale; response does not match locale to set");
                            DeviceLogger.WriteLine(
                                _selectedSerialNumber,
                                DeviceType.Osprey,
                                "Failed to set locale; response does not match locale to set");
                        }
                    }
                    else
                    {
                        ScreenLogger.WriteLine("Invalid response received from device; COUNTRY parameter not present");
                        DeviceLogger.WriteLine(
                            _selectedSerialNumber,
                            DeviceType.Osprey,
                            "Invalid response received from device; COUNTRY parameter not present");
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error("Failed to set device's locale", exception);
                    ScreenLogger.WriteLine("Failed to set device's locale: {0}", exception.Message);
                }
                finally
                {
                    _serialPort.Close();

                    SetTestControlStates(false);

                    _finalLocaleComboBox.SelectedItem = country;
                }
            }
            else
            {
                ScreenLogger.WriteLine(Strings.FinalInvalidLocalFormat, country);
                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.FinalInvalidLocalFormat,
                    country);
            }
        }

        /// <summary>
        /// Requests the device's error log on `_threadPort` and streams each reply line to both
        /// logs until the accumulated text contains ERROR_REPORT_COMPLETE. This runs on the UI
        /// thread, so each `Invoke` of `UpdateProgress` runs synchronously. The finally block
        /// always closes the port, passes 100 to `UpdateProgress`, re-enables the controls and
        /// reports ready.
        /// </summary>
        private void Returns_ViewErrorLogButtonClicked(object sender, EventArgs args)
        {
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.ViewErrorLog);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.ViewErrorLog);

            try
            {
                SetTestControlStates(true);

                _threadPort.Close();
                _threadPort.PortName = _selectedDevicePort;
                _threadPort.Open();

                // `UpdateProgress` is called with 2 after opening the port, after sending, and
                // after each non-empty line.
                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                var line = string.Empty;
                var response = string.Empty;
                // The command lookup result is dereferenced directly. If `Common_GetTestCommand`
                // returns null, a `NullReferenceException` sends control to the catch, and the
                // finally block still runs.
                string cmd = Common_GetTestCommand("view_errors").CommandText;

                _threadPort.WriteLine(cmd);

                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.GeneralOutgoingMessageFormat,
                    cmd);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                // The loop ends on the marker; a read timeout (a silent unit, or one that never
                // sends the marker) ends it through the catch below, as any other exception does.
                do
                {
                    try
                    {
                        line = _threadPort.ReadLine();
                    }
                    catch (TimeoutException)
                    {
                        throw;
                    }

                    // Lines are appended without separators, and the marker test runs on the whole
                    // accumulated text. For example, reads of "ERROR_REPORT_" and then "COMPLETE"
                    // still end the loop.
                    response += line;

                    if (!string.IsNullOrEmpty(line))
                    {
                        // A single read may hold several embedded line breaks. Each non-empty
                        // piece is trimmed and logged on its own row in both logs.
                        foreach (var l in line.Split(Constants.NEW_LINE_SPLIT_CHARACTERS))
                        {
                            if (!string.IsNullOrEmpty(l))
                            {
                                DeviceLogger.WriteLine(
                                    _selectedSerialNumber,
                                    DeviceType.Osprey,
                                    Strings.GeneralIncomingMessageFormat,
                                    l.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, l.Trim());
                            }
                        }

                        Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                } while (!response.Contains("ERROR_REPORT_COMPLETE"));
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
            finally
            {
                _threadPort.Close();
                
                Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
                SetTestControlStates(false);

                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
        }

        /// <summary>
        /// Sends the reset_battery_flag command on `_threadPort` and reads with the same loop as
        /// the error-log handler. It stops once the accumulated reply contains "Flag=FFFF", or when
        /// a read times out or throws. The port close, progress update to 100 and control re-enable
        /// in the finally block run on every path.
        /// </summary>
        private void Returns_ResetBatteryFlagButtonClicked(object sender, EventArgs args)
        {
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.ResetBatteryFlag);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.ResetBatteryFlag);

            try
            {
                SetTestControlStates(true);

                _threadPort.Close();
                _threadPort.PortName = _selectedDevicePort;
                _threadPort.Open();

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                var line = string.Empty;
                var response = string.Empty;
                // A null lookup result throws here, skips the send entirely and is reported
                // through the catch below.
                string cmd = Common_GetTestCommand("reset_battery_flag").CommandText;

                _threadPort.WriteLine(cmd);

                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.GeneralOutgoingMessageFormat,
                    cmd);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                do
                {
                    try
                    {
                        line = _threadPort.ReadLine();
                    }
                    catch (TimeoutException)
                    {
                        throw;
                    }

                    response += line;

                    if (!string.IsNullOrEmpty(line))
                    {
                        foreach (var l in line.Split(Constants.NEW_LINE_SPLIT_CHARACTERS))
                        {
                            if (!string.IsNullOrEmpty(l))
                            {
                                DeviceLogger.WriteLine(
                                    _selectedSerialNumber,
                                    DeviceType.Osprey,
                                    Strings.GeneralIncomingMessageFormat,
                                    l.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, l.Trim());
                            }
                        }

                        Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                } while (!response.Contains("Flag=FFFF"));
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
            finally
            {
                _threadPort.Close();

                Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
                SetTestControlStates(false);

                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
        }

        /// <summary>
        /// Sends the donor_sensor_wipe command and reads until the accumulated reply contains
        /// "FD4". The open, progress and cleanup steps match the error-log and battery-flag
        /// handlers.
        /// </summary>
        private void Returns_DonorSensorWipeButtonClicked(object sender, EventArgs args)
        {
            DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DonorSensorWipe);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.DonorSensorWipe);

            try
            {
                SetTestControlStates(true);

                _threadPort.Close();
                _threadPort.PortName = _selectedDevicePort;
                _threadPort.Open();

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                var line = string.Empty;
                var response = string.Empty;
                string cmd = Common_GetTestCommand("donor_sensor_wipe").CommandText;

                _threadPort.WriteLine(cmd);

                DeviceLogger.WriteLine(
                    _selectedSerialNumber,
                    DeviceType.Osprey,
                    Strings.GeneralOutgoingMessageFormat,
                    cmd);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, cmd);

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                do
                {
                    try
                    {
                        line = _threadPort.ReadLine();
                    }
                    catch (TimeoutException)
                    {
                        throw;
                    }

                    response += line;

                    if (!string.IsNullOrEmpty(line))
                    {
                        foreach (var l in line.Split(Constants.NEW_LINE_SPLIT_CHARACTERS))
                        {
                            if (!string.IsNullOrEmpty(l))
                            {
                                DeviceLogger.WriteLine(
                                    _selectedSerialNumber,
                                    DeviceType.Osprey,
                                    Strings.GeneralIncomingMessageFormat,
                                    l.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, l.Trim());
                            }
                        }

                        Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                } while (!response.Contains("FD4"));
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine("Error: {0}", exception.Message);
                _logger.Error(exception.Message);
            }
            finally
            {
                _threadPort.Close();

                Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
                SetTestControlStates(false);

                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
        }

        /// <summary>
        /// Runs the full self-test from the Returns tab as a Panel test. Its result goes to the
        /// WithoutMCA image, through the same thread procedure the other full-test buttons use.
        /// </summary>
        private void Returns_SelfTestClickWithoutMCA(object sender, EventArgs args)
        {
            try
            {
                var threadInfo = new ThreadOperationWithPictureBoxControl
                                     {
                                            DeviceSerial = _selectedSerialNumber, 
                                            PortName = _selectedDevicePort, 
                                            PictureBox = _returnsFullSelfTestWithoutMCAImage, 
                                            TestType = TestType.Panel
                                     };

                new Thread(FullSelfTestThreadProc)
                    {
                        IsBackground = false,
                        Name = "PanelFullSelftTestThread"
                    }
                    .Start(threadInfo);
            }
            catch (Exception exception)
            {
                ScreenLogger.WriteLine(exception.Message);
                _logger.Error("Error encountered while running full selftest", exception);
            }
        }

        #endregion Osprey Testing

        /// <summary>
        /// Refreshes the calibration status and graph settings for the newly chosen live channel,
        /// using `_serialPort` as it currently stands.
        /// </summary>
        private void comboLiveOspreyChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Channels are 1-based: index 0 gives channel 1. With no selection the index is -1,
            // which gives channel 0.
            int channel = this.comboLiveOspreyChannels.SelectedIndex + 1;

            string[] calInfo;
            // The nullable result is passed straight to `SetCalImageStatus` for this channel, null
            // included.
            bool? curCal = OspreyCommandHelper.ReadOspreyCalInfo(this._serialPort, channel, out calInfo);
            this.SetCalImageStatus(curCal, channel);
            

            OspreyCommandHelper.UpdateGraphDataPreReq(
                this.comboLiveOspreyChannels,
                this.numericOspreyMaximum,
                this.numericOspreyMinmum,
                this.numericTolerance,
                this.numericSteps,
                chart1);

            // The dropdown is rebuilt from the maximum, minimum and step values as they stand
            // after the graph call above has run.
            OspreyCommandHelper.UpdatePacePressureDropdown(
                this.comboPacePressure,
                this.numericOspreyMaximum.Value,
                this.numericOspreyMinmum.Value,
                this.numericSteps.Value);
        }
    }
}
