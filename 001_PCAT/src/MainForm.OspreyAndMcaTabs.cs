/*
 * Event handlers for the main form's device tabs drive the connected device over serial ports and
 * write every exchange to the application log, the per-device log and the on-screen log. Most
 * handlers close the shared port, point it at the selected device port, open it, write one
 * command, read the reply and close it again. Calibration, zero offset and test-read steps are
 * handed to Common_* helpers, with SetTestControlStates(true) and SetTestControlStates(false)
 * around the longer operations. The serial download writes each device record as a .bin file in
 * the download folder, a DataMessageHeader followed by the data. The upload handler later reads
 * that header back, POSTs each file to the configured server, and moves each accepted file into
 * the uploaded folder.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Drawing.Printing;
using System.Data.SqlClient;
using Valvitix.Common;
using PCAT.Core;
using PCAT.Core.Extensions;
using PCAT.Commands;
using PCAT.Logging;
using PCAT.Settings;
using PCAT.UI;
using log4net;
using log4net.Config;
using Newtonsoft.Json.Linq;
using PCAT.Device;
using PCAT.Security;
using PCAT.Messaging;
using System.Drawing.Text;

namespace PCAT {
    public partial class MainForm {
        /// <summary>
        /// Shared change handler for the graph numeric controls. It clears all chart series first,
        /// so the redraw starts from an empty chart. It then rebuilds the graph and the pace
        /// pressure dropdown from the same maximum, minimum and step values.
        /// </summary>
        private void numericOsprey_ValueChanged(object sender, EventArgs e) {
            chart1.Series.Clear();
            SetGraphBounds();
            OspreyCommandHelper.UpdateGraphData(comboLiveOspreyChannels, numericOspreyMaximum,
                numericOspreyMinmum, numericTolerance, numericSteps, chart1);
            OspreyCommandHelper.UpdatePacePressureDropdown(comboPacePressure, numericOspreyMaximum.Value,
                numericOspreyMinmum.Value, numericSteps.Value);
        }

       
        /// <summary>
        /// Asks the device for its battery level and shows the raw reply. Any exception from
        /// opening, writing, reading or trimming the reply lands in the bare catch and is reported
        /// as a port that is not responding.
        /// </summary>
        private void Osprey_OnBatteryLevelButtonClicked(object sender, EventArgs args) {
            _logger.Info(Strings.OspreySendingGetBatteryLevel);
            DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey,
                Strings.OspreySendingGetBatteryLevel);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(Strings.OspreySendingGetBatteryLevel);

            try {
                // SerialPort throws if PortName is changed while the port is open, so the port is
                // closed before it is pointed at the selected device.
                if (_serialPort.IsOpen) {
                    _serialPort.Close();
                }

                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();
                _serialPort.DtrEnable = true;

                var command = Commands_Osprey.Osprey_Battery;

                _serialPort.WriteLine(command);
                _logger.InfoFormat(Strings.GeneralOutgoingMessageFormat, command);
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat,
                    command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);
                // The reply is collected by ReadResponse with a limit of 1000. The same helper
                // gets 4000 in SendTalonTest.
                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                _logger.Info(response);
                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralIncomingMessageFormat,
                    response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());
            }
            catch {
                _logger.Error(Strings.GeneralSerialPortNotResponding);
                ScreenLogger.WriteLine(Strings.GeneralSerialPortNotResponding);
            }

            // Runs on success and after a failure alike, so the next handler finds the port
            // closed.
            _serialPort.Close();
        }

        /// <summary>
        /// The Osprey tab always works on channel 1 with the selected serial number. The MCA
        /// handlers pass the channel chosen in the sensor combo and the serial number typed on the
        /// MCA tab.
        /// </summary>
        private void Osprey_OnZeroOffsetButtonClicked(object sender, EventArgs args) {
            Common_PerformZeroOffset(1, _selectedSerialNumber, DeviceType.Osprey, TestType.Osprey);
        }

        private void Osprey_OnCalLowButtonClicked(object sender, EventArgs args) {
            Common_PerformLowCal(1, _selectedSerialNumber, DeviceType.Osprey);
        }
        /// <summary>
        /// Test controls are disabled for the whole high cal and re-enabled in finally, even when
        /// Common_PerformHighCal throws. The failure then appears in an error box. The pressure
        /// text box content is passed on unparsed.
        /// </summary>
        private void Osprey_HighCalButtonClicked(object sender, EventArgs args) {
            try {
                SetTestControlStates(true);

                DeviceLogger.WriteEmptyLine(_selectedSerialNumber, DeviceType.Osprey);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, "Performing high cal.");
                ScreenLogger.NewLine();
                ScreenLogger.WriteLine("Performing high cal");

                Common_PerformHighCal(1, _ospreyHighCalPressureTextBox.Text);
            }
            catch (Exception e) {
                MessageBoxes.ErrorBox("Failed to perform high calibration on sensor: {0}", e.Message);
            } finally {
                SetTestControlStates(false);
            }
        }
        /// <summary>
        /// Each gate runs in order, and a failed gate returns before any file is touched. The gates
        /// are: an upload URL must be set, a test request to it must succeed, the download folder
        /// must hold .bin files, the uploaded folder must be set, and the user must confirm. Only
        /// after all of them is each file sent.
        /// </summary>
        private void buttonUploadToServer_Click(object sender, EventArgs args) {
            string[] files = null;
            string pressureTracUploadUrl = ApplicationSettingsManager.Instance.PressureTracUploadUrl;

            if (string.IsNullOrEmpty(pressureTracUploadUrl)) {
                MessageBoxes.ErrorBox("Please enter a valid PressureTrac Server address in the Settings Dialog. File -> Settings and retry.");
                return;
            }

            try {
                // The returned bool is ignored; only whether the call throws matters.
                // HttpWebRequest.GetResponse throws a WebException for an unreachable host and for
                // error status codes, so both stop the upload here.
                HttpTestUploadURI(pressureTracUploadUrl);
            }
            catch (Exception )
            {
                MessageBoxes.ErrorBox(
                    "Uploading of files failed. Is the URL for upload correct? " +  Environment.NewLine 
                    + Environment.NewLine + "{0}", pressureTracUploadUrl);
                return;
            }


            string downloadFilePath = ApplicationSettingsManager.Instance.DownloadFilePath;
            if (string.IsNullOrEmpty(downloadFilePath)) {
                _logger.Error("The download folder value is empty in the application's settings");
                MessageBoxes.ErrorBox(Strings.GeneralInternalApplicationError);
                return;
            }

            if (Directory.Exists(downloadFilePath)) {
                // Directory.GetFiles without a SearchOption looks only in the top folder, so .bin
                // files in subfolders are not uploaded.
                files = Directory.GetFiles(downloadFilePath, "*.bin");

                if (files.Count() <= 0) {
                    MessageBoxes.InfoBox(Strings.GeneralNoFilesToUpload);
                    return;
                }
            } else {
                MessageBoxes.InfoBox(Strings.GeneralNoFilesToUpload);
                return;
            }

            string uploadedFilePath = ApplicationSettingsManager.Instance.UploadedFilePath;
            if (string.IsNullOrEmpty(uploadedFilePath)) {
                _logger.Error("The 'uploaded' folder value is empty in the application's settings");
                MessageBoxes.ErrorBox(Strings.GeneralInternalApplicationError);

                return;
            }

            if (!Directory.Exists(uploadedFilePath)) {
                // CreateDirectory also creates any missing parent folders of the configured path.
                Directory.CreateDirectory(uploadedFilePath);
            }

            // Any answer other than Yes stops here, before a single file is read.
            if (MessageBoxes.Question(string.Format(
                "Report data will be uploaded to:" + Environment.NewLine + Environment.NewLine
                + "{0}" + Environment.NewLine + Environment.NewLine
                + "If this is correct press Yes to continue." + Environment.NewLine + Environment.NewLine
                + "If you want to upload to a different server, press Cancel to change the server details in File -> Settings and restart the upload.",
                pressureTracUploadUrl)) != DialogResult.Yes) {

                ScreenLogger.WriteLine("Operation cancelled");
                ScreenLogger.WriteLine(Strings.GeneralReady);
                return;
            }

            // Files are handled one by one. An exception while reading, parsing, uploading or
            // moving a file is logged and the loop goes on. A file whose upload returns false
            // stays in the download folder and is picked up again on the next click.
            for (int i = 0; i < files.Length; i++) {
                try {
                    byte[] bytes = File.ReadAllBytes(files[i]);
                    // The header is copied from the first bytes of the file, the same layout the
                    // serial download writes in front of the data. Its deviceId builds the upload
                    // URL and its deviceKey is sent as a request header.
                    DataMessageHeader header = Memory.MemCopy<DataMessageHeader>(bytes, 0);
                    string url = string.Format(Strings.UploadUrlFormat, pressureTracUploadUrl, header.deviceId);
                    ScreenLogger.WriteLine("Uploading file: {0} ({1} bytes)...", Path.GetFileName(files[i]), bytes.Length);

                    if (HttpUploadData(url, header, bytes)) {
                        string filePath = Path.Combine(uploadedFilePath, Path.GetFileName(files[i]));
                        // File.Move throws when the destination already exists, so an earlier copy
                        // with the same name in the uploaded folder is deleted first.
                        if (File.Exists(filePath)) {
                            File.Delete(filePath);
                        }

                        File.Move(files[i], filePath);
                    }
                } catch (Exception e) {
                    _logger.Error("Failed to upload file", e);
                }
            }

            ScreenLogger.WriteLine("Upload process completed");
            ScreenLogger.WriteLine("A copy of all uploaded data files are saved in: {0}", uploadedFilePath);
        }
        /// <summary>
        /// Sends a GET, the default method for HttpWebRequest, and returns true once any success
        /// response arrives. Every exception is rethrown to the caller, which treats it as a bad
        /// upload URL.
        /// </summary>
        private bool HttpTestUploadURI(string url) {
            try {
                var httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                // Closing the response frees its connection; a test response left open holds one
                // of the two a host gets, so the second upload's POST would wait for ever.
                using (var response = httpWebRequest.GetResponse()) {
                    return true;
                }

            } catch (Exception ex) {
                throw ex;
            }

        }
        /// <summary>
        /// POSTs the whole file as raw bytes, header included. It returns true only for status 200,
        /// so another success code such as 201 leaves the file in the download folder. Exceptions
        /// are reported on screen and give false.
        /// </summary>
        private bool HttpUploadData(string url, DataMessageHeader header, byte[] data) {
            bool result = false;
            try {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.ProtocolVersion = HttpVersion.Version11;
                // KeepAlive false makes the request send Connection: close, so each upload uses
                // its own connection.
                request.KeepAlive = false;
                request.Method = "POST";
                request.ContentType = "application/octet-stream";
                request.UserAgent = "TITANIA";
                // ContentLength must be set before GetRequestStream is called; it equals the full
                // byte count written below.
                request.ContentLength = data.Length;

                // D3 pads the key to at least three digits. The downloader stores key 1, which is
                // sent as "001", while 1234 would stay "1234".
                request.Headers.Add("DeviceKey", header.deviceKey.ToString("D3"));

                Stream stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                // The request stream is closed before GetResponse so the body is complete when the
                // response is awaited.
                stream.Close();

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse) {
                    result = (response.StatusCode == HttpStatusCode.OK);
                }
            } catch (Exception e) {
                ScreenLogger.WriteLine("Failed to upload file: {0}", e.Message);
            }

            return result;
        }

        /// <summary>
        /// Downloads records for a date range and saves each record as a .bin file. numDays is the
        /// whole-day difference plus one. A 'to' value 47 hours after 'from' gives Days 1 and
        /// numDays 2. A 'to' value 5 hours before 'from' gives Days 0 and numDays 1, so it passes
        /// the check.
        /// </summary>
        private void Osprey_SerialDownloadButtonClicked(object sender, EventArgs args) {
            DateTime fromDate = _ospreyDownloadFrom.Value;
            DateTime toDate = _ospreyDownloadTo.Value;
            int numFilesDownloaded = 0;
            int numDays = toDate.Subtract(fromDate).Days + 1;

            if (numDays <= 0) {
                MessageBoxes.ErrorBox(
                    "Selected dates are invalid. Ensure that the 'from' date is before the 'to' date");
                return;
            }

            string command;
            string response;

            ScreenLogger.NewLine();
            ScreenLogger.WriteLine("Starting serial download...");
            ScreenLogger.WriteLine("Downloaded data files will be saved in:");
            ScreenLogger.WriteLine(ApplicationSettingsManager.Instance.DownloadFilePath);

            int timeout = 0;

            SetTestControlStates(true);
            try {
                _serialPort.Close();
                // The current read timeout is saved here and put back in finally, so this
                // download's timeouts do not carry over to other handlers.
                timeout = _serialPort.ReadTimeout;
                // The timeout from settings covers the wait for the first line. Once a record
                // header arrives, it is set to 1000 ms for the rest of the transfer.
                _serialPort.ReadTimeout = ApplicationSettingsManager.Instance.SerialDownloadReadTimeout;

                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                command = string.Format(Commands_Osprey.SerialUploadFormat, fromDate.ToValvitixDateString(),
                    toDate.ToValvitixDateString());

                _serialPort.WriteLine(command);

                DeviceLogger.WriteLine(_selectedSerialNumber, DeviceType.Osprey, Strings.GeneralOutgoingMessageFormat,
                   command);

                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                StringBuilder sbResponse = new StringBuilder();
                DataMessageHeader header = new DataMessageHeader();
                string dateKey = string.Empty;
                bool stop = false;

                // Line-driven state machine. A line starting with "CSS" and holding RECORD_DATE
                // begins a new record. A "CSS" line without RECORD_DATE ends the loop. A line
                // starting with "}" writes the current record to disk. Any other line is data. The
                // loop also ends when a read throws, for example when the device stops sending and
                // the timeout expires.
                do {
                    response = _serialPort.ReadLine();

                    if (response.StartsWith("CSS")) {
                        OspreyResponse record = new OspreyResponse(response);

                        if (record.ContainsParameter("RECORD_DATE", true)) {
                            _serialPort.ReadTimeout = 1000;

                            ScreenLogger.WriteLine("Downloading '{0}'...", record["RECORD_DATE"]);
                            // The buffer is emptied for each record so a file holds only its own
                            // data lines.
                            sbResponse.Clear();

                            // Fixed values fill commandId, deviceKey and ident. deviceId and
                            // routeCode come from the record, cast to uint and short. The upload
                            // handler later reads this header back from the file.
                            header.commandId = 1024;
                            header.deviceId = (uint)record.DeviceId;
                            header.deviceKey = 1;
                            header.ident = new char[4] { 'C', 'S', 'S', '+' };
                            header.routeCode = (short)record.RouteCode;

                            // The record date becomes part of the output file name, together with
                            // the selected serial number.
                            dateKey = record["RECORD_DATE"];

                            // Counts records that were started, not files that were written.
                            numFilesDownloaded++;
                        } else {
                            stop = true;
                        }
                    } else {
                        if (response.StartsWith("}")) {
                            // The accumulated data text is converted by ToByteArray and written
                            // after the header bytes. The file therefore starts with the header,
                            // which the upload handler reads back from offset 0.
                            byte[] dataBytes = sbResponse.ToByteArray();

                            // File.Create replaces an existing file of the same name, so
                            // downloading the same serial number and record date again overwrites
                            // the earlier file.
                            using (FileStream dataFile = File.Create(Path.Combine(ApplicationSettingsManager.Instance.DownloadFilePath,
                                string.Format(Strings.OspreyDownloadedFilenameFormat, _selectedSerialNumber, dateKey)))) {
                                byte[] headerBytes = header.GetBytes();

                                dataFile.Write(headerBytes, 0, headerBytes.Length);
                                dataFile.Write(dataBytes, 0, dataBytes.Length);
                                dataFile.Close();
                            }
                        } else {
                            // Data lines are trimmed and lose every comma before being appended.
                            // For example, " 12,34 " becomes "1234".
                            sbResponse.Append(response.Trim().Replace(",", string.Empty));
                        }
                    }
                } while (!stop);
            } catch (TimeoutException e) {
                ScreenLogger.WriteLine("TimeoutException");
            } catch (Exception e) {
                ScreenLogger.WriteLine(e.Message);
            } finally {
                // Drains leftover device output. Lines are read and discarded until an empty line
                // comes back or ReadLine throws, and any exception here is ignored.
                try {
                    while (_serialPort.ReadLine() != string.Empty);
                }catch(Exception e) {}

                _serialPort.ReadTimeout = timeout;

                SetTestControlStates(false);

                // The chosen range is saved whether or not the download succeeded.
                ApplicationSettingsManager.Instance.LastSerialDownloadFrom = _ospreyDownloadFrom.Value;
                ApplicationSettingsManager.Instance.LastSerialDownloadTo = _ospreyDownloadTo.Value;
                ApplicationSettingsManager.Instance.Save();

                ScreenLogger.WriteLine("{0} report file(s) downloaded", numFilesDownloaded);
                ScreenLogger.WriteLine(Strings.GeneralReady);
            }
        }
        /// <summary>
        /// The image is reset to failed before the run, so the result shown always comes from this
        /// run.
        /// </summary>
        private void Mca_OnTestOrientationClicked(object sender, EventArgs args) { 
                     
                _mcaSelfTestImage.Image = Images.TestFailed;
                SetTestControlStates(true);
                
                WaitIndicator wi = new WaitIndicator();
                WaitDialogShow(wi, "Orientation Test");

                _mcaSelfTestImage.Image = (TestOrientation(DeviceType.MCA) ? Images.TestPassed : Images.TestFailed);

                WaitDialogClose(wi);
                SetTestControlStates(false);
            
        }

        /// <summary>
        /// The selected channel's sensor address picks its schema. A schema with MaxPressure 100
        /// continues, while one with 1000 or more is refused before any device traffic.
        /// </summary>
        private void Mca_OnCalibrateOrientationClicked(object sender, EventArgs args) {
            _mcaOrientationCalImage.Image = Images.TestFailed;
            var sensorAddress = _connectedDeviceSensorDetails[_mcaSensorComboBox.SelectedChannelNumber].Address;
            if (Program.SensorSchemas[sensorAddress].MaxPressure >= 1000)
            {
                MessageBoxes.ErrorBox("This is only valid for 100mbar sensors");
                return;
            }
            SetTestControlStates(true);

            WaitIndicator wi = new WaitIndicator();
            WaitDialogShow(wi, "Orientation Test");
            _mcaOrientationCalImage.Image = (OrientationCal(DeviceType.MCA, _mcaSensorComboBox.SelectedChannelNumber) 
                ? Images.TestPassed : Images.TestFailed);

            WaitDialogClose(wi);
            SetTestControlStates(false);
        }

        private void Mca_OnReadSensorCalClick(object sender, EventArgs args) {
            try {
                // The returned response is not used here; SendTalonTest has already logged
                // everything.
                SendTalonTest(_mcaSensorComboBox.SelectedChannelNumber);
            } catch (Exception e) {
                _logger.Error("Failed to read from Talon adapter", e);
                ScreenLogger.WriteLine("Failed to read from Talon adapter: {0}", e.Message);
            }
        }

        /// <summary>
        /// Reads a channel's calibration info. The command is Osprey_Cal_Info with the channel
        /// number appended, so channel 3 adds "3". Channel 1 is logged as Osprey under the selected
        /// serial number, and any other channel as MCA under the MCA text box. It returns the raw
        /// reply only when the reply has no SENSOR_ERROR, and an empty string otherwise, including
        /// after a port failure.
        /// </summary>
        private string SendTalonTest(int channel) {
            var talonResponse = string.Empty;
            var command = string.Concat(Commands_Osprey.Osprey_Cal_Info, channel);
            var deviceType = (channel == 1 ? DeviceType.Osprey : DeviceType.MCA);
            var deviceId = deviceType == DeviceType.Osprey ? _selectedSerialNumber : _mcaSerialNumberTextBox.Text;

            DeviceLogger.WriteEmptyLine(deviceId, deviceType);
            ScreenLogger.WriteLine("Testing Talon");

            try {
                // The wait cursor is shown during the exchange and set back to default in finally.
                Cursor = Cursors.WaitCursor;
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();
                _serialPort.DtrEnable = true;

                _serialPort.WriteLine(command);
                DeviceLogger.WriteLine(deviceId, deviceType,
                    Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                var response = OspreyCommandHelper.ReadResponse(_serialPort, 4000);

                DeviceLogger.WriteLine(deviceId, deviceType,
                    Strings.GeneralIncomingMessageFormat, response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

                // ToUpper makes the SENSOR_ERROR check ignore case.
                if (!response.ToUpper().Contains("SENSOR_ERROR")) {
                    var processor = new SimpleResponseProcessor();
                    processor.Process(response);
                    // string.Compare with ignoreCase true: any CAL_STATUS other than NO_CAL, in
                    // any case, is treated as calibrated.
                    if (string.Compare(processor["CAL_STATUS"], "NO_CAL", true) !=  0) {
                        double highPressure = 0.0;
                        var sensorSchema = Program.SensorSchemas[processor["ADDRESS"]];
                        // The calibrated pressure is printed only when HIGH_PRESSURE parses as a
                        // double. It is taken as millibar and converted to the unit of the sensor
                        // schema found by ADDRESS.
                        if (double.TryParse(processor["HIGH_PRESSURE"], out highPressure)) {
                            var convertedPressure = UnitOfMeasurementConverter.ConvertPressure(
                                highPressure, UnitOfMeasurementId.Millibar, sensorSchema.UnitOfMeasurement);
                            var msg = $"Calibrated pressure: {convertedPressure} {sensorSchema.UnitOfMeasurement}";
                            DeviceLogger.WriteLine(deviceId, deviceType, msg);
                            ScreenLogger.WriteLine(msg);
                        }

                        DeviceLogger.WriteLine(deviceId, deviceType,
                            "Raw counts: {0}", processor["RAW_COUNTS"]);
                        ScreenLogger.WriteLine("Raw counts: {0}",
                            processor["RAW_COUNTS"]);
                    } else {
                        DeviceLogger.WriteLine(deviceId, deviceType,
                            Strings.DeviceSensorNotCalibratedFormat, channel);
                        ScreenLogger.WriteLine(Strings.DeviceSensorNotCalibratedFormat, channel);
                    }

                    // Reported as passed whether or not the sensor is calibrated, as long as the
                    // reply had no SENSOR_ERROR.
                    ScreenLogger.WriteLine(Strings.McaTestPassed);
                    DeviceLogger.WriteLine(deviceId, deviceType, Strings.McaTestPassed);
                    talonResponse = response;
                } else {
                    ScreenLogger.WriteLine("Talon Test Failed; please try again");
                }
            } catch {
                ScreenLogger.WriteLine("Cannot communicate with the port");
                _logger.Info("Cannot communicate with the port.");
            } finally {
                _serialPort.Close();
                Cursor = Cursors.Default;
            }

            return talonResponse;
        }
        
        /// <summary>
        /// Sends nothing to the device. It only records on screen and in the device log that the
        /// selected channel's sensor test succeeded.
        /// </summary>
        private void Mca_OnConfirmSensorCalClick(object sender, EventArgs args) {
            ConfirmMcaSensorTest(_mcaSensorComboBox.SelectedChannelNumber);
            ScreenLogger.WriteLine(Strings.McaTestPassed);
        }

        private void ConfirmMcaSensorTest(int channelNumber) {
            var deviceType = (channelNumber == 1 ? DeviceType.Osprey : DeviceType.MCA);
            var deviceId = channelNumber == 1 ? _selectedSerialNumber : _mcaSerialNumberTextBox.Text;
            DeviceLogger.WriteLine(deviceId, deviceType,
                "{0} sensor test successful; channel={1}", deviceType, channelNumber);
            ScreenLogger.WriteLine("{0} sensor test successful; channel={1}", deviceType, channelNumber);
        }

        private void Mca_OnReadPressureButtonClick(object sender, EventArgs args) {
            // Without a selected port or an MCA serial number, the handler does nothing and shows
            // no message.
            if (string.IsNullOrEmpty(_selectedDevicePort) || string.IsNullOrEmpty(_mcaSerialNumberTextBox.Text)) {
                return;
            }

            int channel = _mcaSensorComboBox.SelectedChannelNumber;
            string serialNumber = _mcaSerialNumberTextBox.Text;
            // The read command is built from ReadChannelFormat and the selected channel number.
            string command = string.Format(Commands_Osprey.ReadChannelFormat, channel);

            try {
                _serialPort.Close();
                _serialPort.PortName = _selectedDevicePort;
                _serialPort.Open();

                _serialPort.WriteLine(command);

                DeviceLogger.WriteEmptyLine(serialNumber, DeviceType.MCA);
                DeviceLogger.WriteLine(serialNumber, DeviceType.MCA, "Reading Pressure from: {0}",
                    _mcaSensorComboBox.Text);
                DeviceLogger.WriteLine(serialNumber, DeviceType.MCA, Strings.GeneralOutgoingMessageFormat, command);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, command);

                string response = OspreyCommandHelper.ReadResponse(_serialPort, 1000);

                DeviceLogger.WriteLine(serialNumber, DeviceType.MCA, Strings.GeneralIncomingMessageFormat,
                    response.Trim());
                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, response.Trim());

            } catch (Exception e) {
                _logger.Error("Failed to read MCA sensor pressure", e);
                DeviceLogger.WriteLine(serialNumber, DeviceType.MCA, "Failed to read MCA sensor pressure: {0}",
                    e.Message);
                ScreenLogger.WriteLine("Failed to read MCA sensor pressure: {0}", e.Message);
            } finally {
                // The port is closed on both paths, so a failed read does not leave it open.
                _serialPort.Close();
            }
        }

        private void Mca_OnZeroOffsetButtonClicked(object sender, EventArgs e)
        {
            Common_PerformZeroOffset(_mcaSensorComboBox.SelectedChannelNumber, _mcaSerialNumberTextBox.Text, DeviceType.MCA, TestType.Mca);

        }

        private void Mca_OnLowCalButtonClicked(object sender, EventArgs e)
        {
            Common_PerformLowCal(_mcaSensorComboBox.SelectedChannelNumber, _mcaSerialNumberTextBox.Text, DeviceType.MCA);
        }
        private void Mca_OnCalHighButtonClicked(object sender, EventArgs args) {
            try {
                SetTestControlStates(true);

                DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);

                DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, "Performing MCA high cal.");
                ScreenLogger.NewLine();
                ScreenLogger.WriteLine("Performing MCA high cal");

                Common_PerformHighCal(_mcaSensorComboBox.SelectedChannelNumber, _mcaHighCalPressureTextBox.Text);
            }
            catch (Exception e) {
                MessageBoxes.ErrorBox("Failed to perform high calibration on sensor: {0}", e.Message);
            } finally {
                SetTestControlStates(false);
            }
        }
        /// <summary>
        /// The image starts as failed and only turns to passed when Common_TestRead returns true.
        /// Both the device port and the gauge port are closed afterwards, whatever the outcome.
        /// </summary>
        private void Mca_OnTestReadButtonClicked(object sender, EventArgs args) {
            _mcaTestReadImage.Image = Images.TestFailed;
            SetTestControlStates(true);

            try {
                _mcaTestReadImage.Image = (Common_TestRead(_mcaSensorComboBox.SelectedChannelNumber)
                    ? Images.TestPassed : Images.TestFailed);
            } catch (Exception e) {
                _logger.Error("Failed to read pressure from device", e);
                ScreenLogger.WriteLine("Failed to read pressure from device: {0}", e.Message);
            } finally {
                _serialPort.Close();
                _gaugePort.Close();

                SetTestControlStates(false);
            }
        }

        /// <summary>
        /// Changing the channel resets both result images, so a pass recorded for one channel is
        /// not shown for another.
        /// </summary>
        private void _mcaSensorComboBox_SelectedIndexChanged(object sender, EventArgs args) {
            _mcaTestReadImage.Image = Images.TestFailed;

            _mcaCalAndTestImage.Image = Images.TestFailed;
        }

        /// <summary>
        /// The image is set to failed first, so a run of CalAndTest that throws leaves failed
        /// showing.
        /// </summary>
        private void _mcaCalAndTestButton_Click(object sender, EventArgs args) {
            _mcaCalAndTestImage.Image = Images.TestFailed;

            _mcaCalAndTestImage.Image = (CalAndTest(_mcaSensorComboBox.SelectedChannelNumber)
                ? Images.TestPassed : Images.TestFailed);
        }

        /// <summary>
        /// Runs the MCA self test over _threadPort, with command and display text from
        /// Common_GetTestCommand("mca_self_test"). Progress is reported through Invoke with 2 after
        /// each stage and 100 in finally. SetPictureBoxImage sets the result image.
        /// </summary>
        private void _mcaSelfTestButtonClicked(object sender, EventArgs args) {
            TestCommand command = Common_GetTestCommand("mca_self_test");
            string sendingText = command.SendingText;
            bool selfTestPassed = true;

            DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);
            DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, sendingText);
            ScreenLogger.NewLine();
            ScreenLogger.WriteLine(sendingText);

            SetPictureBoxImage(_mcaSelfTestImage, Images.TestFailed);

            try {
                SetTestControlStates(true);

                _threadPort.Close();

                _threadPort.PortName = _selectedDevicePort;
                _threadPort.Open();

                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                string str = string.Empty;
                string output = string.Empty;
                string deviceCommand = command.CommandText;

                _threadPort.WriteLine(deviceCommand);

                DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.GeneralOutgoingMessageFormat,
                    deviceCommand);
                ScreenLogger.WriteLine(Strings.GeneralOutgoingMessageFormat, deviceCommand);
                Invoke(new UpdateProgressDelegate(UpdateProgress), 2);

                // Reads until the accumulated output contains "FDA". A read timeout ends the loop
                // through the catch below, as any other exception does, and the test fails.
                do {
                    try {
                        str = _threadPort.ReadLine();
                    } catch (TimeoutException) {
                        throw;
                    }

                    output += str;

                    if (!string.IsNullOrEmpty(str)) {
                        // A line read from the port is split again on NEW_LINE_SPLIT_CHARACTERS,
                        // and each non-empty piece is logged trimmed.
                        string[] tokens = str.Split(Constants.NEW_LINE_SPLIT_CHARACTERS);

                        foreach (string line in tokens) {
                            if (!string.IsNullOrEmpty(line)) {
                                DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.GeneralIncomingMessageFormat,
                                    line.Trim());
                                ScreenLogger.WriteLine(Strings.GeneralIncomingMessageFormat, line.Trim());
                            }
                        }

                        Invoke(new UpdateProgressDelegate(UpdateProgress), 2);
                    }
                } while (!output.Contains("FDA"));

                // The verdict looks at all collected output, ignoring case. Any "failed", "error"
                // or "invalid command" fails the test even though "FDA" arrived. For example,
                // output holding "Error" becomes "error" and fails.
                if (output.ToLower().Contains("failed") || output.ToLower().Contains("error") ||
                    output.ToLower().Contains("invalid command")) {
                    selfTestPassed = false;
                }

                if (selfTestPassed) {
                    ScreenLogger.WriteLine(Strings.MCASelfTestPassed);
                    DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.MCASelfTestPassed);
                    DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);
                    ScreenLogger.WriteLine(Strings.GeneralReady);
                    SetPictureBoxImage(_mcaSelfTestImage, Images.TestPassed);
                } else {
                    ScreenLogger.WriteLine(Strings.MCASelfTestFailed);
                    DeviceLogger.WriteLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA, Strings.MCASelfTestFailed);
                    DeviceLogger.WriteEmptyLine(_mcaSerialNumberTextBox.Text, DeviceType.MCA);
                    ScreenLogger.WriteLine(Strings.GeneralReady);
                    SetPictureBoxImage(_mcaSelfTestImage, Images.TestFailed);
                }
            } catch (Exception e) {
                ScreenLogger.WriteLine("Error: {0}", e.Message);
                _logger.Error(e.Message);
            } finally {
                // Runs after success, failure or exception: the thread port is closed, progress
                // reaches 100 and the controls are enabled again.
                _threadPort.Close();
                Invoke(new UpdateProgressDelegate(UpdateProgress), 100);
                SetTestControlStates(false);
            }
        }
    }
}
