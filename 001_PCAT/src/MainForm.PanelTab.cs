/*
 * Runs the panel-tab tests and maintenance commands on a connected Osprey device over serial
 * ports. Most test buttons look up a named TestCommand and start a foreground thread that runs
 * SendPanelTestCommand. The micro sleep, off and awake buttons hand the command to shared helpers
 * instead. The worker threads own _threadPort: they reopen it on the selected port, send one
 * command, and poll replies until an end marker, a failure word or a time limit. Each reply is
 * echoed to the device log and the screen log, and progress is pushed to the UI through Invoke.
 * Controls are locked with SetTestControlStates(true, …) and released in a finally block. Erase
 * EEPROM and set-serial-number run on the UI thread through _serialPort.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

using log4net;

using PCAT.Commands;
using PCAT.Core;
using PCAT.Logging;
using PCAT.UI;

namespace PCAT
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Worker-thread body for the single panel tests. It expects a
        /// ThreadOperationWithTestCommandAndControl and blocks for up to about 50 seconds of reply
        /// polling.
        /// </summary>
        private void SendPanelTestCommand(object parameter)
        {
            // Releases the UI-side port before _threadPort opens one. A COM port held open by one
            // SerialPort generally cannot be opened by another.
            _serialPort.Close();
            ThreadOperationWithTestCommandAndControl threadOperationData = parameter as ThreadOperationWithTestCommandAndControl;
            // Only the exact type is accepted. An instance of a derived class passes the `as` cast
            // but fails the GetType comparison, so it is rejected here.
            if (parameter.GetType() != typeof(ThreadOperationWithTestCommandAndControl) || threadOperationData == null)
            {
                _logger.Error("Thread parameter argument is not (or could not be converted to) the correct type");
                ScreenLogger.WriteLine(Strings.GeneralInternalApplicationError);
                return;
            }

            // Passes the clicked control to SetTestControlStates. The finally block later calls it
            // with false and null.
            SetTestControlStates(true, threadOperationData.Control);

            DeviceLogger.WriteEmptyLine(threadOperationData.DeviceSerial, DeviceType.Osprey);
            DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, threadOperationData.TestCommand.InfoText);
            DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, "Test Type={0}", threadOperationData.TestType);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(threadOperationData.TestCommand.InfoText);
            try
            {
                // Closing first makes the PortName change legal, because a SerialPort refuses a
                // new name while it is open. The port is reused across runs.
                _threadPort.Close();
                _threadPort.PortName = threadOperationData.PortName;
                _threadPort.Open();
                // DTR is raised only after Open, on the live connection.
                _threadPort.DtrEnable = true;

                _threadPort.WriteLine(threadOperationData.TestCommand.CommandText);

                // The 50-second window is measured from just after the command was written, not
                // from when the thread started.
                DateTime startTime = DateTime.UtcNow;

                // Invoke runs UpdateProgress on the UI thread and blocks this worker until it
                // returns. This file passes 2 for each step and 100 at the end.
                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, threadOperationData.TestCommand.CommandText);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, threadOperationData.TestCommand.CommandText);

                string str = string.Empty;
                // Each ReadResponse call waits with an argument of 1000. An empty read only ticks
                // the progress bar, so a silent device keeps looping until the clock check ends
                // it.
                do
                {
                    str = OspreyCommandHelper.ReadResponse(_threadPort, 1000);
                    if (string.IsNullOrEmpty(str))
                    {
                        this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                    else
                    {
                        str = str.Trim();
                        DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, str);
                        ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, str);
                        // The check is case-insensitive because of ToLower. "FAILED" or "Invalid
                        // Command" leave the loop at once, without waiting for an end marker or
                        // the timeout.
                        if (str.ToLower().Contains("failed") || str.ToLower().Contains("invalid command"))
                        {
                            break;
                        }
                    }
                }
                while (!str.Contains("CSS") && !str.Contains("FE6") && startTime.AddSeconds(50) >= DateTime.UtcNow);

                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 100);

                // Checks the clock again to tell a timeout apart from the other exits. For
                // example, a "FE6" reply after 12 seconds skips this branch, and so does a failure
                // break.
                if (startTime.AddSeconds(50) < DateTime.UtcNow)
                {
                    _logger.Error(Strings.GeneralRequestTimedOut);
                    DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralRequestTimedOut);
                    ScreenLogger.WriteLine(Strings.GeneralRequestTimedOut);
                }

                // "Ready" is printed after success, failure and timeout alike. Only exceptions
                // skip it.
                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
            catch (Exception exc)
            {
                _logger.Error(Strings.GeneralSerialPortNotResponding, exc);
                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
            }
            finally
            {
                // Runs on every path, including the early exception path, so the port is freed and
                // the controls are unlocked.
                _threadPort.Close();
                SetTestControlStates(false, null);
            }
        }

        /// <summary>
        /// Every single-test button follows this pattern. It fetches the command by key, and a null
        /// result means nothing runs. It then starts a foreground thread, so the process stays
        /// alive until the test finishes even if the form closes.
        /// </summary>
        private void Panel_TestPanelClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("test_panel");
                if (testCommand == null)
                    return;

                Thread th = new Thread(new ParameterizedThreadStart(SendPanelTestCommand));
                th.IsBackground = false;
                th.Name = "PanelTest";

                // The (Control)sender cast throws InvalidCastException when sender is not a
                // Control. The catch below then reports it and no thread starts.
                th.Start(new ThreadOperationWithTestCommandAndControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    TestCommand = testCommand,
                    TestType = TestType.Panel,
                    Control = (Control)sender
                });
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Same flow as the panel test under the "modem" key. TestType stays Panel, so the log line
        /// reads "Test Type=Panel".
        /// </summary>
        private void Panel_TestModemClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("modem");
                if (testCommand == null)
                    return;

                Thread th = new Thread(new ParameterizedThreadStart(SendPanelTestCommand));
                th.IsBackground = false;
                th.Name = "TestModem";

                th.Start(new ThreadOperationWithTestCommandAndControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    TestCommand = testCommand,
                    TestType = TestType.Panel,
                    Control = (Control)sender
                });
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Same thread-based flow, using the "sensor" command key.
        /// </summary>
        private void Panel_TestSensorClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("sensor");
                if (testCommand == null)
                    return;

                Thread th = new Thread(new ParameterizedThreadStart(SendPanelTestCommand));
                th.IsBackground = false;
                th.Name = "TestSensor";

                th.Start(new ThreadOperationWithTestCommandAndControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    TestCommand = testCommand,
                    TestType = TestType.Panel,
                    Control = (Control)sender
                });
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        } 

        /// <summary>
        /// Same thread-based flow, using the "flash" command key.
        /// </summary>
        private void Panel_TestFlashClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("flash");
                if (testCommand == null)
                    return;

                Thread th = new Thread(new ParameterizedThreadStart(SendPanelTestCommand));
                th.IsBackground = false;
                th.Name = "TestFlash";

                th.Start(new ThreadOperationWithTestCommandAndControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    TestCommand = testCommand,
                    TestType = TestType.Panel,
                    Control = (Control)sender
                });
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Same thread-based flow, using the "eeprom" command key.
        /// </summary>
        private void Panel_TestEepromClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("eeprom");
                if (testCommand == null)
                    return;

                Thread th = new Thread(new ParameterizedThreadStart(SendPanelTestCommand));
                th.IsBackground = false;
                th.Name = "TestEEPROM";

                th.Start(new ThreadOperationWithTestCommandAndControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    TestCommand = testCommand,
                    TestType = TestType.Panel,
                    Control = (Control)sender
                });
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Delegates to the shared helper instead of starting a thread here. Here `sender as
        /// Control` yields null for a non-Control sender rather than throwing.
        /// </summary>
        private void Panel_TestMicroSleepClick(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("micro_sleep");
                if (testCommand == null)
                    return;

                Common_PerformTestMicroSleep(testCommand, TestType.Panel, sender as Control);
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Unlike the sleep and awake handlers, this one passes no control to its helper. It logs
        /// failures with its own message.
        /// </summary>
        private void Panel_TestMicroOffClicked(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("micro_off");
                if (testCommand == null)
                    return;

                Common_PerformMicroOff(testCommand, TestType.Panel);
            }
            catch (Exception exc)
            {
                _logger.Error("Micro Off command failed", exc);
                ScreenLogger.WriteLine("Micro Off command failed: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Mirrors the micro-sleep handler, using the "micro_awake" key and the awake helper.
        /// </summary>
        private void Panel_TestMicroAwakeClicked(object sender, EventArgs args)
        {
            try
            {
                TestCommand testCommand = Common_GetTestCommand("micro_awake");
                if (testCommand == null)
                    return;

                Common_PerformTestMicroAwake(testCommand, TestType.Panel, sender as Control);
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread, so the window does not respond while it waits for
        /// the device reply.
        /// </summary>
        private void Panel_EraseEepromClick(object sender, EventArgs args)
        {
            // Nothing is sent unless the device reports factory mode, and the confirmation dialog
            // is never shown otherwise.
            if (!OspreyCommandHelper.IsInFactoryMode(_serialPort))
            {
                ScreenLogger.WriteLine(Strings.GeneralFactoryModeRequired);
                return;
            }

            DialogResult result = MessageBox.Show("You are about to perform an ERASE EEPROM operation, are you sure you want to do this?",
                 "Question", MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // Opens the port only when it is closed, leaving any existing name as it was.
                    // The finally block closes it either way.
                    if (!_serialPort.IsOpen)
                    {
                        _serialPort.PortName = _selectedDevicePort;
                        _serialPort.Open();
                    }

                    string commandText = Commands_Osprey.EraseEeprom;
                    _serialPort.WriteLine(commandText);

                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, commandText);
                    ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, commandText);

                    // A single read with an argument of 4000. If the completion text arrives in a
                    // later chunk, it is missed and the erase is reported as failed.
                    string str = OspreyCommandHelper.ReadResponse(_serialPort, 4000);
                    DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, str.Trim());
                    ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, str.Trim());
                    // The match is case-insensitive through ToUpper. Any other reply, including an
                    // empty one, falls to the failure message.
                    if (str.ToUpper().Contains("EEPROM_ERASE_COMPLETE"))
                    {
                        DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DeviceEepromErased);
                        ScreenLogger.WriteLine(Strings.DeviceEepromErased);
                    }
                    else
                    {
                        DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.DeviceEepromEraseFailed);
                        ScreenLogger.WriteLine(Strings.DeviceEepromEraseFailed);
                    }
                }
                catch (Exception exc)
                {
                    _logger.Error("Failed to erase device EEPROM", exc);
                    ScreenLogger.WriteLine("Failed to erase device EEPROM {0}", exc.Message);
                }
                finally
                {
                    _serialPort.Close();
                }
            }
        }

        private void Panel_FullTestClick(object sender, EventArgs args)
        {
            try
            {
                // FullSelfTestThreadProc sets the pass/fail image on the picture box passed in.
                ThreadOperationWithPictureBoxControl param = new ThreadOperationWithPictureBoxControl()
                {
                    DeviceSerial = _selectedSerialNumber,
                    PortName = _selectedDevicePort,
                    PictureBox = _panelFullTestResultImage,
                    TestType = TestType.Panel
                };

                Thread th = new Thread(new ParameterizedThreadStart(FullSelfTestThreadProc));
                th.IsBackground = false;
                th.Name = "PanelFullSelftTestThread";

                th.Start(param);
            }
            catch (Exception e)
            {
                ScreenLogger.WriteLine(e.Message);
                _logger.Error("Error encountered while running full selftest", e);
            }
        }

        private void StartFullTest(object parameter)
        {
            // Requires exactly a ThreadOperationParameters. A mismatch is logged and shown in an
            // error box.
            if (parameter == null || parameter.GetType() != typeof(ThreadOperationParameters))
            {
                _logger.Error("parameter is not valid (not ThreadOperationParameters object or is null)");
                MessageBoxes.ErrorBox(Strings.GeneralInternalApplicationError);
            }

            ThreadOperationParameters threadOperationData = parameter as ThreadOperationParameters;
            // Passes null as the control, so no single button is singled out while the full test
            // runs.
            SetTestControlStates(true, null);

            DeviceLogger.WriteEmptyLine(threadOperationData.DeviceSerial, DeviceType.Osprey);
            DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.PanelStartingFullSelfTest);

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.PanelStartingFullSelfTest);
            this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

            try
            {
                // Same reopen sequence as SendPanelTestCommand: close, rename, open, then raise
                // DTR.
                _threadPort.Close();
                _threadPort.PortName = threadOperationData.PortName;
                _threadPort.Open();
                _threadPort.DtrEnable = true;
                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                bool testPassed = true;
                DateTime startTime = DateTime.UtcNow;
                _threadPort.WriteLine(Commands_Osprey.SelfTestPanel);
                DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat, Commands_Osprey.SelfTestPanel);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, Commands_Osprey.SelfTestPanel);
                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                string str = string.Empty;
                string data = string.Empty;
                do
                {
                    try
                    {
                        // ReadLine returns text up to the port's NewLine. A TimeoutException
                        // becomes an empty string so the loop can reach its clock check instead of
                        // aborting the test.
                        str = _threadPort.ReadLine();
                    }
                    catch (TimeoutException)
                    {
                        str = string.Empty;
                    }

                    // Every read is appended to data. The end markers and failure words are
                    // searched in the whole transcript, so an early "error" line still fails the
                    // test after a later "CSS".
                    data += str;
                    if (!string.IsNullOrEmpty(str))
                    {
                        // A single read may carry several lines. Each non-empty piece is logged
                        // separately after trimming.
                        foreach (string splitLine in str.Split(Constants.NEW_LINE_SPLIT_CHARACTERS))
                        {
                            if (!string.IsNullOrEmpty(splitLine))
                            {
                                DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat, splitLine.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, splitLine.Trim());
                            }
                        }

                        this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                }
                while (!data.Contains("CSS") && !data.Contains("UNIT IS IN FACTORY MODE") && startTime.AddMinutes(4) >= DateTime.UtcNow);

                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                // Case-insensitive search of the full transcript. For example, a transcript
                // containing "Sensor Error" and ending in "CSS" is marked as failed.
                if (data.ToLower().Contains("failed") || data.ToLower().Contains("error") || data.ToLower().Contains("invalid command"))
                {
                    testPassed = false;
                }

                // A timeout forces failure even if the transcript holds no failure words.
                if (startTime.AddMinutes(4) < DateTime.UtcNow)
                {
                    DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralRequestTimedOut);
                    ScreenLogger.WriteLine(Strings.GeneralRequestTimedOut);
                    testPassed = false;
                }

                // Lower-casing also catches this text in any casing, which the case-sensitive loop
                // exit does not. Its presence means the device came back in factory mode, so the
                // run counts as failed.
                if (data.ToLower().Contains("unit is in factory mode"))
                {
                    DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, "Connected device has been reset");
                    ScreenLogger.WriteLine("Connected device has been reset");
                    testPassed = false;
                }

                // testPassed stays true only if none of the three checks above cleared it.
                if (testPassed)
                {
                    SetPictureBoxImage(_panelFullTestResultImage, Images.TestPassed);
                    DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralSelfTestPassed);
                    ScreenLogger.WriteLine(Strings.GeneralSelfTestPassed);
                }
                else
                {
                    SetPictureBoxImage(_panelFullTestResultImage, Images.TestFailed);
                    DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, Strings.GeneralSelfTestFailed);
                    ScreenLogger.WriteLine(Strings.GeneralSelfTestFailed);
                }

                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
            catch (Exception exc)
            {
                _logger.Error("Error running full self-test", exc);
                ScreenLogger.WriteLine("Failed to execute panel self-test: {0}", exc.Message);
                DeviceLogger.WriteLine(threadOperationData.DeviceSerial, DeviceType.Osprey, "Failed to execute panel self-test: {0}", exc.Message);
            }
            finally
            {
                _threadPort.Close();
                // Progress reaches 100 on every path, including exceptions.
                this.Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
                SetTestControlStates(false, null);
            }
        }

        private void Panel_SetSerialNumberButtonClicked(object sender, EventArgs args)
        {
            // Accepts only exactly 8 characters. No check is made on which characters they are.
            if (string.IsNullOrEmpty(_panelSerialNumber.Text) || _panelSerialNumber.Text.Length != 8)
            {
                ScreenLogger.WriteLine("Entered serial number is invalid; please correct and try again");
                return;
            }

            _logger.Info("Setting device's serial number");
            ScreenLogger.WriteLine("Setting device's serial number");

            // Captured before the call so the success log can show both the old and new values.
            string oldSerialNumber = _selectedSerialNumber;
            try
            {
                // Closed and reopened unconditionally so the port is on _selectedDevicePort, even
                // if it was open on another name.
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                string commandText = string.Format(Commands_Osprey.SetSerialNumberFormat, _panelSerialNumber.Text);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, commandText);
                _serialPort.WriteLine(commandText);

                string responseText = OspreyCommandHelper.ReadResponse(_serialPort, 1000);
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, responseText.Trim());
                OspreyResponse response = new OspreyResponse(responseText.Trim());
                // The reply must carry a SERIAL parameter before it is compared with the text
                // entered.
                if (response.ContainsParameter("SERIAL", true))
                {
                    string newSerialNumber = response["SERIAL"];
                    // The comparison ignores case. Entering "ab12cd34" against a reply of
                    // SERIAL=AB12CD34 succeeds, and the device's casing is the one stored in
                    // _selectedSerialNumber.
                    if (string.Compare(newSerialNumber, _panelSerialNumber.Text, true) == 0)
                    {
                        // Saved before Clear() empties the text box, so the log line still records
                        // what was entered.
                        string enteredSerialNumber = _panelSerialNumber.Text;
                        _selectedSerialNumber = newSerialNumber;
                        _connectedSerialNumberTextBox.Text = newSerialNumber;

                        _panelSerialNumber.Clear();

                        _logger.InfoFormat("Unit serial number updated; from: {0} to {1}", oldSerialNumber, enteredSerialNumber);
                    }
                    else
                    {
                        _logger.ErrorFormat("Failed to set device serial; entered serial number does not match device's response: Entered={0}, DeviceResponse={1}", _panelSerialNumber.Text, newSerialNumber);
                        ScreenLogger.WriteLine("Failed to set device serial; entered serial number does not match device's response");
                    }
                }
                else
                {
                    _logger.ErrorFormat("Failed to set device serial; response does not contain required parameter: Response={0}", response.Response);
                    ScreenLogger.WriteLine("Failed to set device serial; response does not contain required parameter");
                }

            }
            catch (Exception exc)
            {
                _logger.Error("Failed to set device serial number", exc);
                ScreenLogger.WriteLine("Failed to set device serial number: {0}", exc.Message);
            }
            finally
            {
                _serialPort.Close();
            }
        }

        /// <summary>
        /// Delegate types matching UI-updating methods, so worker threads can pass them to
        /// Control.Invoke. UpdateProgressDelegate is the one invoked in this file.
        /// </summary>
        private delegate void EnableControlsDelegate(bool enable);

        private delegate void TextBoxClearDelegate(TextBox control);

        private delegate void TextBoxSetTextDelegate(TextBox control, string text);

        private delegate void UpdatePictureBoxDelegate(PictureBox pictureBox, Image image);

        private delegate void UpdateProgressDelegate(int value);

        private delegate void UpdateResponseDelegate(string str);
    }
}
