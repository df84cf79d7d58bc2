/*
 * Sets up and tears down the main form: it fetches the latest firmware version for two devices
 * from URLs held in settings, shows or hides the factory tabs, resets the command controls to
 * their starting state, configures the three serial ports and releases them on close.
 * ApplicationSettingsManager.Instance is the shared store read and written throughout, and
 * settings changes are saved as soon as they are made. The form's serial port fields are
 * configured, opened for short probes, and finally closed and disposed in OnClosed. Smaller
 * helpers drive the status-bar progress display, check whether a Talon device is connected, and
 * fill a combo box with live channel details.
 */
namespace PCAT
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using log4net;
    using Newtonsoft.Json;
    using PCAT.Core;
    using PCAT.Core.Extensions;
    using PCAT.Logging;
    using PCAT.PressureGauge;
    using PCAT.Settings;
    using PCAT.UI;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Each device's version is fetched in its own try block, so a network or parse failure on
        /// the first device is reported in a message box and the second is still attempted. The
        /// JSON field LatestFirmware is kept only when its text length equals
        /// Strings.FirmwareVersionLength parsed as an integer.
        /// </summary>
        private void GetFirmwareVersionFromPressureTrac()
        {
            string jsonResponse;
            // These start empty, so a reply whose version has the wrong length stores an empty
            // string in settings and replaces any version cached earlier.
            string titania1FirmwareString = string.Empty;
            string titania2FirmwareString = string.Empty;

            //Titania 1
            try
            {
                //Get the URL
                string titania1FwVersionUpdateURL = ApplicationSettingsManager.Instance.Titania1FirmwareUpdateUrl;

                //Send an HTTP GET request
                System.Net.WebRequest request = System.Net.WebRequest.Create(titania1FwVersionUpdateURL);
                request.Method = "GET";

                //Get the response
                using (System.Net.WebResponse webResponse = request.GetResponse())
                {
                    using (Stream webStream = webResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(webStream))
                        {
                            //Convert the JSON response into a JSON object
                            jsonResponse = reader.ReadToEnd();
                            // The non-generic DeserializeObject returns a dynamic JSON object, so
                            // LatestFirmware is looked up at run time. An unexpected response
                            // shape shows up as an exception, which the catch below reports.
                            dynamic responseObj = JsonConvert.DeserializeObject(jsonResponse);

                            //Get the firmware version number
                            dynamic latestFwVersion = responseObj.LatestFirmware;

                            //If the firmware version number has the expected length
                            if (latestFwVersion.ToString().Length == int.Parse(Strings.FirmwareVersionLength))
                            {
                                //Keep the value
                                titania1FirmwareString = latestFwVersion;
                            }
                        }
                    }
                }

                // Settings are written and saved only when the fetched value differs from the
                // stored one, so an unchanged version causes no save.
                if (ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania1 != titania1FirmwareString)
                {
                    ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania1 = titania1FirmwareString;
                    ApplicationSettingsManager.Instance.Save();
                }
            }
            catch (Exception ex)
            {
                // The exception message is the only feedback the user gets, and execution moves on
                // to the second device.
                MessageBox.Show(ex.Message);
            }

            //Titania 2
            try
            {
                //Get the URL
                string titania2FwVersionUpdateURL = ApplicationSettingsManager.Instance.Titania2FirmwareUpdateUrl;

                //Send an HTTP GET request
                System.Net.WebRequest request = System.Net.WebRequest.Create(titania2FwVersionUpdateURL);
                request.Method = "GET";

                //Get the response
                using (System.Net.WebResponse webResponse = request.GetResponse())
                {
                    using (Stream webStream = webResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(webStream))
                        {
                            //Convert the JSON response into a JSON object
                            jsonResponse = reader.ReadToEnd();
                            dynamic responseObj = JsonConvert.DeserializeObject(jsonResponse);

                            //Get the firmware version number
                            dynamic latestFwVersion = responseObj.LatestFirmware;

                            //If the firmware version number has the expected length
                            if (latestFwVersion.ToString().Length == int.Parse(Strings.FirmwareVersionLength))
                            {
                                //Keep the value
                                titania2FirmwareString = latestFwVersion;
                            }
                        }
                    }
                }

                // This repeats the first device's logic but reads and writes the Titania2
                // settings, so the two cached versions are independent.
                if (ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania2 != titania2FirmwareString)
                {
                    ApplicationSettingsManager.Instance.LatestFirmwareVersionTitania2 = titania2FirmwareString;
                    ApplicationSettingsManager.Instance.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The sensor calibration tab is always removed here. The five production tabs are added or
        /// removed together, based on FactoryModeActive(_fingerPrint). Every add and remove is
        /// guarded by Contains, so calling this repeatedly never duplicates a tab or removes one
        /// that is absent.
        /// </summary>
        private void InitialiseTabs()
        {
            //Always remove the CAL tab initially
            if (_tabControl.TabPages.Contains(_sensorCalTab))
            {
                // Nothing in this method adds the sensor cal tab back, in either mode.
                _tabControl.TabPages.Remove(_sensorCalTab);
            }

            if (ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint))
            {
                if (!_tabControl.TabPages.Contains(_panelTab))
                {
                    // Add appends at the end, so in factory mode the tabs appear after the
                    // existing pages in this order: panel, advanced, unit, final test, returns.
                    _tabControl.TabPages.Add(_panelTab);
                }
                if (!_tabControl.TabPages.Contains(_advancedTab))
                {
                    _tabControl.TabPages.Add(_advancedTab);
                }
                if (!_tabControl.TabPages.Contains(_unitTab))
                {
                    _tabControl.TabPages.Add(_unitTab);
                }
                if (!_tabControl.TabPages.Contains(_finalTestTab))
                {
                    _tabControl.TabPages.Add(_finalTestTab);
                }
                if (!_tabControl.TabPages.Contains(_returnsTab))
                {
                    _tabControl.TabPages.Add(_returnsTab);
                }

                // The production commands group is tied to factory mode and is hidden again in the
                // other branch.
                _mcaProductionCommandsGroupBox.Visible = true;
            }
            else // factory mode isn't active
            {
                if (_tabControl.TabPages.Contains(_panelTab))
                {
                    _tabControl.TabPages.Remove(_panelTab);
                }
                if (_tabControl.TabPages.Contains(_advancedTab))
                {
                    _tabControl.TabPages.Remove(_advancedTab);
                }
                if (_tabControl.TabPages.Contains(_unitTab))
                {
                    _tabControl.TabPages.Remove(_unitTab);
                }
                if (_tabControl.TabPages.Contains(_finalTestTab))
                {
                    _tabControl.TabPages.Remove(_finalTestTab);
                }
                if (_tabControl.TabPages.Contains(_returnsTab))
                {
                    _tabControl.TabPages.Remove(_returnsTab);
                }

                _mcaProductionCommandsGroupBox.Visible = false;

                // This is the only place this method changes the advanced command box, and the
                // factory branch does not re-enable it, so enabling it is left to other code.
                _advancedCommandTextBox.Enabled = false;
            }
        }

        /// <summary>
        /// The advanced-tab serial thread is stopped and disposed before any port is closed. The
        /// ports are then closed and disposed one by one before the shutdown is logged and
        /// base.OnClosed raises Closed.
        /// </summary>
        protected override void OnClosed(EventArgs args)
        {
            _advancedTabSerialThread.Stop();
            _advancedTabSerialThread.Dispose();

            _threadPort.Close();
            _threadPort.Dispose();

            _serialPort.Close();
            _serialPort.Dispose();

            _gaugePort.Close();
            _gaugePort.Dispose();

            // This is logged only after every port has been released.
            _logger.Info("PCAT Shutdown");

            base.OnClosed(args);
        }

        /// <summary>
        /// Only the base behaviour runs when the form is first shown.
        /// </summary>
        protected override void OnShown(EventArgs args)
        {
            base.OnShown(args);
        }

        /// <summary>
        /// Nearly every device command starts disabled and every test image starts as TestFailed,
        /// so each step shows failed until later code marks it passed. The two locale combos and
        /// the unit combo are refilled from settings. Each combo's handler is detached during the
        /// refill and attached again afterwards, so exactly one subscription remains however many
        /// times this method runs.
        /// </summary>
        private void InitialisePCATControls()
        {
            _ospreyCalHighButton.Enabled = false;
            _ospreyCalLowButton.Enabled = false;
            _ospreyDownloadDataButton.Enabled = false;
            _ospreyFactoryModeOffButton.Enabled = false;
            _ospreyFactoryModeOnButton.Enabled = false;
            _ospreyGetBatteryLevelButton.Enabled = false;
            _ospreyInstantReadButton.Enabled = false;
            _ospreyNewBatteryButton.Enabled = false;
            _ospreyPowerDownButton.Enabled = false;
            _ospreyZeroOffsetButton.Enabled = false;
            // The download range is restored from the last values saved in settings. The two
            // controls then stay disabled like the buttons around them.
            _ospreyDownloadFrom.Value = ApplicationSettingsManager.Instance.LastSerialDownloadFrom;
            _ospreyDownloadFrom.Enabled = false;
            _ospreyDownloadTo.Value = ApplicationSettingsManager.Instance.LastSerialDownloadTo;
            _ospreyDownloadTo.Enabled = false;

            //only enable upload log button if connected to internet 
            if (Connectivity.InternetAvailable)
            {
                _ospreyUploadToServerButton.Enabled = true;
                labelUploadTipCustPage.Visible = false;
            }
            else
            {
                _ospreyUploadToServerButton.Enabled = false;
                labelUploadTipCustPage.Visible = true;
            }
            _ospreyHighCalPressureTextBox.Text = string.Empty;
            _ospreyHighCalPressureTextBox.Enabled = false;

            _mcaReadPressureButton.Enabled = false;
            _mcaSelfTestButton.Enabled = false;
            // The MCA pass/fail images are reset to failed, matching the other tabs below.
            _mcaSelfTestImage.Image = Images.TestFailed;
            _mcaOrientationCalButton.Enabled = false;
            _mcaOrientationCalImage.Image = Images.TestFailed;
            _mcaSerialNumberTextBox.Enabled = false;
            _mcaHighCalPressureTextBox.Enabled = false;
            _mcaConnectedImage.Image = Images.NotConnected;
            _mcaTestReadButton.Enabled = false;
            _mcaTestReadImage.Image = Images.TestFailed;
            _mcaCalHighButton.Enabled = false;
            _mcaCustomerCalLowButton.Enabled = false;
            _mcaZeroOffsetButton.Enabled = false;
            _mcaSensorComboBox.Enabled = false;
            _mcaProductionCalLowButton.Enabled = false;
            _mcaClearMcaErrorLogButton.Enabled = false;
            _mcaCalAndTestButton.Enabled = false;
            _mcaCalAndTestImage.Image = Images.TestFailed;

            _panelFullSelfTest.Enabled = false;
            _panelSetSerialNumber.Enabled = false;
            _panelTestPanelButton.Enabled = false;
            _panelFactoryModeOnButton.Enabled = false;
            _panelSerialPortReconnectButton.Enabled = false;

            _unitFactoryModeOffButton.Enabled = false;
            _unitFactoryModeOnButton.Enabled = false;
            _unitFullSelfTestButton.Enabled = false;
            _unitOrientationCalButton.Enabled = false;
            _unitTestOrientationButton.Enabled = false;
            _unitTestReadButton.Enabled = false;
            _unitUnitOffButton.Enabled = false;

            _finalFactoryModeOnButton.Enabled = false;
            _finalSerialPortReconnectButton.Enabled = false;
            _finalPowerDownButton.Enabled = false;
            _finalCalAndTestButton.Enabled = false;
            _finalConfigureSettingsButton.Enabled = false;
            _finalFactoryModeOffButton.Enabled = false;
            _finalFullSelfTestButton.Enabled = false;
            _finalGPSTestButton.Enabled = false;
            _finalFullSelfTestImage.Image = Images.TestFailed;
            _finalHighCalButton.Enabled = false;
            _finalHighCalTextBox.Text = string.Empty;
            _finalHighCalTextBox.Enabled = false;
            _finalHighCalUnit.Enabled = false;
            _finalCalAndTestButton.Enabled = false;
            _finalCalAndTestImage.Image = Images.TestFailed;
            _finalNewBatteryButton.Enabled = false;
            _finalOrientationCalButton.Enabled = false;
            _finalOrientationCalImage.Image = Images.TestFailed;
            _finalTestReadButton.Enabled = false;
            _finalCalLowButton.Enabled = false;
            _finalClearErrorLogButton.Enabled = false;
            // Removing a handler that is not attached does nothing, so this -= together with the
            // += below leaves exactly one subscription on the final locale combo.
            _finalLocaleComboBox.SelectionChangeCommitted -= new EventHandler(Final_LocaleSelectionChangeCommitted);
            _finalLocaleComboBox.Items.Clear();

            // Items follow the order of ApplicationSettingsManager.Instance.Locales, and an empty
            // list leaves the combo empty.
            foreach (string locale in ApplicationSettingsManager.Instance.Locales)
            {
                _finalLocaleComboBox.Items.Add(locale);
            }

            _finalLocaleComboBox.SelectionChangeCommitted += new EventHandler(Final_LocaleSelectionChangeCommitted);
            _finalLocaleComboBox.Enabled = false;

            _returnsFactoryModeOnButton.Enabled = false;
            _returnsTestGPSButton.Enabled = false;
            _returnsCurrentTestsButton.Enabled = false;
            _returnsViewErrorLogButton.Enabled = false;
            _returnsClearErrorLogButton1.Enabled = false;
            _returnsOrientationCalButton.Enabled = false;
            _returnsOrientationCalImage.Image = Images.TestFailed;
            _returnsFullSelfTestWithMcaButton.Enabled = false;
            _returnsFullSelfTestWithMCAImage.Image = Images.TestFailed;
            _returnsSerialPortReconnectButton.Enabled = false;
            _returnsTestReadButton1.Enabled = false;
            _returnsTestReadImage1.Image = Images.TestFailed;
            _returnsCalLowButton.Enabled = false;
            _returnsCalAndTestButton.Enabled = false;
            _returnsCalAndTestImage.Image = Images.TestFailed;
            _returnsHighCalButton.Enabled = false;
            _returnsHighCalTextBox.Text = string.Empty;
            _returnsHighCalTextBox.Enabled = false;
            _returnsTestReadButton2.Enabled = false;
            _returnsTestReadImage2.Image = Images.TestFailed;
            _returnsConfigureSettingsButton.Enabled = false;
            _returnsNewBatteryButton.Enabled = false;
            _returnsClearErrorLogButton2.Enabled = false;
            _returnsFactoryModeOffButton.Enabled = false;
            _returnsResetBatteryFlagButton.Enabled = false;
            _returnsDonorSensorWipeButton.Enabled = false;
            _returnsFullSelfTestWithoutMcaButton.Enabled = false;
            _returnsFullSelfTestWithoutMCAImage.Image = Images.TestFailed;
            // The same detach, refill and reattach sequence is applied to the returns locale
            // combo.
            _returnsLocaleComboBox.SelectionChangeCommitted -= new EventHandler(Returns_LocaleSelectionChangeCommitted);
            _returnsLocaleComboBox.Items.Clear();

            foreach (string locale in ApplicationSettingsManager.Instance.Locales)
            {
                _returnsLocaleComboBox.Items.Add(locale);
            }

            _returnsLocaleComboBox.SelectionChangeCommitted += new EventHandler(Returns_LocaleSelectionChangeCommitted);
            _returnsLocaleComboBox.Enabled = false;

            _pcatUnitOfMeasurement.SelectionChangeCommitted -= new EventHandler(OnPcatUnitOfMeasurementChanged);
            // The combo is bound to the supported units through a BindingSource. Each item
            // displays its Abbreviation and uses its Id as the value.
            _pcatUnitOfMeasurement.DataSource = new System.Windows.Forms.BindingSource(ApplicationSettingsManager.Instance.SupportedUnitsOfMeasurement, null);
            _pcatUnitOfMeasurement.DisplayMember = "Abbreviation";
            _pcatUnitOfMeasurement.ValueMember = "Id";

            // SingleOrDefault throws if more than one supported unit has the stored Id. The lines
            // below read Abbreviation from the result, so the stored Id must match exactly one
            // supported unit.
            var selectedUnitOfMeasurement = ApplicationSettingsManager.Instance
                .SupportedUnitsOfMeasurement.Where(x => x.Id == ApplicationSettingsManager.Instance.SelectedUnitOfMeasurement).SingleOrDefault();

            // The selection and the four unit labels are set before the handler is reattached, and
            // this code does not run the handler itself.
            _pcatUnitOfMeasurement.SelectedItem = selectedUnitOfMeasurement;
            _ospreyHighPressureUnitLabel.Text = selectedUnitOfMeasurement.Abbreviation;
            _ospreyMcaHighPressureUnitLabel.Text = selectedUnitOfMeasurement.Abbreviation;
            _finalHighCalUnit.Text = selectedUnitOfMeasurement.Abbreviation;
            _returnsHighCalUnit.Text = selectedUnitOfMeasurement.Abbreviation;
            _pcatUnitOfMeasurement.SelectionChangeCommitted += new EventHandler(OnPcatUnitOfMeasurementChanged);

            // The pressure gauge zero-output menu item starts disabled as well.
            _pressureGaugeZeroOutputPressureToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// The chosen unit is copied to the four high-pressure unit labels, saved as the selected
        /// Id, and logged to both the file log and the screen log. If a gauge is connected, the
        /// same unit is also sent to the gauge.
        /// </summary>
        private void OnPcatUnitOfMeasurementChanged(object sender, EventArgs args)
        {
            SupportedUnitOfMeasurement pcatUnitOfMeasurement = (SupportedUnitOfMeasurement)_pcatUnitOfMeasurement.SelectedItem;

            _ospreyHighPressureUnitLabel.Text = pcatUnitOfMeasurement.Abbreviation;
            _ospreyMcaHighPressureUnitLabel.Text = pcatUnitOfMeasurement.Abbreviation;
            _finalHighCalUnit.Text = pcatUnitOfMeasurement.Abbreviation;
            _returnsHighCalUnit.Text = pcatUnitOfMeasurement.Abbreviation;

            ApplicationSettingsManager.Instance.SelectedUnitOfMeasurement = pcatUnitOfMeasurement.Id;
            ApplicationSettingsManager.Instance.Save();

            _logger.InfoFormat("PCAT's unit of measurement set to: {0}", pcatUnitOfMeasurement.Abbreviation);
            ScreenLogger.WriteLine("PCAT's unit of measurement set to: {0}", pcatUnitOfMeasurement.Abbreviation);

            // The four high-cal pressure boxes are cleared, so a number typed under the old unit
            // is not later read as a value in the new unit.
            _mcaHighCalPressureTextBox.Clear();
            _finalHighCalTextBox.Clear();
            _ospreyHighCalPressureTextBox.Clear();
            _returnsHighCalTextBox.Clear();

            if (_gaugeConnected)
            {
                // The module count passed here is the number of items in _gaugeModulesComboBox, so
                // that combo must hold one entry per gauge module. The unit Id is sent to every
                // module.
                PressureGaugeHelper.SetUnitOfMeasurementForAllModules(_gaugePort, _gaugeModel, _gaugeModulesComboBox.Items.Count, pcatUnitOfMeasurement.Id);
                ScreenLogger.WriteLine("Pressure gauge unit of measurement set to: {0}", pcatUnitOfMeasurement.Id.GetAbbreviation());
            }
        }

        /// <summary>
        /// All three ports use Windows-1252 text, 8 data bits, no parity, one stop bit, no
        /// handshake, a 2000 ms read timeout and a 1000 ms write timeout. The two Osprey ports
        /// share the Osprey baud rate from settings and end lines with CR LF. The gauge port uses
        /// its own baud rate and a bare CR line ending.
        /// </summary>
        private void InitialiseComPorts()
        {
            _serialPort.BaudRate = ApplicationSettingsManager.Instance.OspreyBaudRate;
            _serialPort.Encoding = Encoding.GetEncoding("Windows-1252");
            _serialPort.Parity = Parity.None;
            _serialPort.DataBits = 8;
            _serialPort.StopBits = StopBits.One;
            _serialPort.Handshake = Handshake.None;
            _serialPort.NewLine = "\r\n";
            _serialPort.ReadTimeout = 2000;
            _serialPort.WriteTimeout = 1000;

            _threadPort.BaudRate = ApplicationSettingsManager.Instance.OspreyBaudRate;
            _threadPort.Encoding = Encoding.GetEncoding("Windows-1252");
            _threadPort.Parity = Parity.None;
            _threadPort.DataBits = 8;
            _threadPort.StopBits = StopBits.One;
            _threadPort.Handshake = Handshake.None;
            _threadPort.NewLine = "\r\n";
            _threadPort.ReadTimeout = 2000;
            _threadPort.WriteTimeout = 1000;

            _gaugePort.BaudRate = ApplicationSettingsManager.Instance.PressureGaugeBaudRate;
            _gaugePort.Encoding = Encoding.GetEncoding("Windows-1252");
            _gaugePort.Parity = Parity.None;
            _gaugePort.DataBits = 8;
            _gaugePort.StopBits = StopBits.One;
            _gaugePort.Handshake = Handshake.None;
            // With NewLine set to "\r", WriteLine on the gauge port ends each command with CR
            // only, and ReadLine stops at the first CR.
            _gaugePort.NewLine = "\r";
            _gaugePort.ReadTimeout = 2000;
            _gaugePort.WriteTimeout = 1000;
        }

        /// <summary>
        /// A value of exactly 100 hides the bar and its label and resets the bar to zero. Any other
        /// value is added to the current position through Increment, so callers pass step sizes
        /// rather than totals. For example, calls with 20 and then 30 leave the bar at 50, and a
        /// later call with 100 hides it.
        /// </summary>
        private void UpdateProgress(int value)
        {
            if (value == 100)
            {
                toolStripStatusLabel.Visible = false;
                toolStripProgressBar.Value = 0;
                toolStripProgressBar.Visible = false;
            }
            else
            {
                toolStripProgressBar.Visible = true;
                // Increment keeps the bar within its Minimum and Maximum, so steps that add up
                // past the maximum leave the bar full.
                toolStripProgressBar.Increment(value);
                toolStripStatusLabel.Visible = true;
            }
        }

        // Checks whether the connected device is a Talon, using the given command.
        private bool IsTalonDevice(string command, bool flagError)
        {
            // The result stays false unless a reply parses with command id 0xFE3 and CAL_STATUS is
            // not INVALID. An exception also leaves it false.
            bool success = false;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // With no COM port name entered, no I/O happens and the method returns false
                // without reporting an error.
                if(!string.IsNullOrEmpty(_ospreyComPort.Text))
                {
                    // clear buffer, make sure it's open
                    _serialPort.Close();
                    _serialPort.Open();
                    // DTR is raised only after the port is reopened.
                    _serialPort.DtrEnable = true;

                    // write command
                    _serialPort.WriteLine(command);

                    // read response
                    OspreyResponse spectraPodResponse = new OspreyResponse(OspreyCommandHelper.ReadResponse(_serialPort, 1000).Trim().ToUpper());

                    // The reply was trimmed and upper-cased before parsing, so the CAL_STATUS
                    // value is compared in upper case whatever case the device sends.
                    if (spectraPodResponse.CommandId == 0xFE3)
                    {
                        if (spectraPodResponse["CAL_STATUS"] != "INVALID")
                            success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // With flagError false, failures are swallowed and the caller sees only false.
                // With flagError true, the error dialog shows the exception text and the command
                // that was sent.
                if (flagError)
                    MessageBoxes.ErrorBox("Failed to detect Talon interface:{0}{1}{0}{0}Request Command:{0}{2}", Environment.NewLine, ex.Message, command);
            }
            finally
            {
                // The port is closed on every path, including success, so callers must open it
                // again before using it. The wait cursor is also always restored.
                _serialPort.Close();
                this.Cursor = Cursors.Default;
            }

            return success;
        }

        private void aboutPCATToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // The dialog is shown modally with this form as its owner, and the using block
            // disposes it once it is closed.
            using (AboutDialog dlg = new AboutDialog())
            {
                dlg.Owner = this;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// The target combo is cleared and then gets one entry per channel returned by
        /// GetAvailableDeviceChannels, in that order. Each entry is the text from
        /// GetLiveSensorChannelsDetails(channel, true), and an empty channel list leaves the combo
        /// empty.
        /// </summary>
        private void GetDetailsForCalTab(ComboBox targetControl)
        {
            List<string> availableChannels = this.GetAvailableDeviceChannels();

            targetControl.Items.Clear();

            foreach (var channel in availableChannels)
            {
                string chanInfo = channel + " --> Chan Info: " + GetLiveSensorChannelsDetails(channel, true) + "\n";
                targetControl.Items.Add(GetLiveSensorChannelsDetails(channel, true));
            }
        }
    }
}
