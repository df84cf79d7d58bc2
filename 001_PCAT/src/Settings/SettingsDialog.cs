/*
 * Modal settings form that edits the upload URL and the device log folder, shows the sensor
 * calibration table only in factory mode, and switches between locked and unlocked modes. The
 * constructor builds the controls and then fills them from the ApplicationSettingsManager
 * singleton. Edits are written back only in OnClosing when the dialog was not cancelled, and each
 * setting is saved separately so that one failing does not block the other. Switching mode stores
 * or clears the fingerprint, saves, and restarts the application.
 */
using PCAT.Device;
using PCAT.Properties;
using PCAT.UI;
using System;
using System.Windows.Forms;

namespace PCAT.Settings
{
    public class SettingsDialog : Form
    {
        /// <summary>
        /// The mode button's caption doubles as its state: OnApplicationModeButtonClicked compares
        /// the current caption with the lock text to decide which way to switch.
        /// </summary>
        private const string APPLICATION_MODE_BUTTON_SET_CUSTOMER = "Lock PCAT";
        private const string APPLICATION_MODE_BUTTON_SET_FACTORY = "Unlock PCAT";

        private System.ComponentModel.IContainer components = null;
        private Button okButton;
        private Button cancelButton;
        private GroupBox groupBoxServerSettings;
        private TextBox _uploadUrlTextBox;
        private Label _uploadUrlLabel;
        private Label _serverSettingsLabel;
        private DataGridView _sensorCalibrationInformationGridView;
        private Label _sensorCalibrationLabel;
        private Label _sensorCalibrationVersionLabel;
        private Button _applicationModeButton;
        /// <summary>
        /// Fingerprint supplied by the caller; factory mode is judged by passing it to
        /// FactoryModeActive, and unlocking stores it as the saved fingerprint.
        /// </summary>
        private string _fingerPrint = string.Empty;
        private GroupBox groupBoxLogFileLocation;
        private TextBox _logFileLocationTextBox;
        private Label _logFileLocationLabel;

        /// <summary>
        /// Gets the PressureTrac firmware revision.
        /// </summary>
        public string PressureTracFirmware { get; private set; }

        public SettingsDialog(string fingerPrint)
        {
            _fingerPrint = fingerPrint;

            // Controls must exist before InitialiseSensorSchemaControls and the assignments below
            // touch them.
            InitializeComponent();
            InitialiseSensorSchemaControls();

            _uploadUrlTextBox.Text = ApplicationSettingsManager.Instance.PressureTracUploadUrl;

            _applicationModeButton.Text = ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint) ? APPLICATION_MODE_BUTTON_SET_CUSTOMER : APPLICATION_MODE_BUTTON_SET_FACTORY;
            _applicationModeButton.Click += OnApplicationModeButtonClicked;

            // Enter presses the OK button, which carries DialogResult.OK and so takes the saving
            // path in OnClosing.
            AcceptButton = okButton;

            _logFileLocationTextBox.Text = ApplicationSettingsManager.Instance.DeviceLogFilePath;
        }

        private void OnApplicationModeButtonClicked(object sender, EventArgs args)
        {
            // The lock caption is shown only in factory mode, so this branch leaves factory mode
            // by clearing the stored fingerprint; Save runs before the restart so the change is
            // kept.
            if (string.Compare(APPLICATION_MODE_BUTTON_SET_CUSTOMER, _applicationModeButton.Text) == 0)
            {
                ApplicationSettingsManager.Instance.FingerPrint = string.Empty;
                ApplicationSettingsManager.Instance.Save();

                Application.Restart();
            }
            else
            {
                string caption = "Input Required";
                string message = "Please enter the unlock code. Contact Valvitix Support if assistance is required";

                using (InputDialog inputPwd = new InputDialog(caption, message))
                {
                    inputPwd.StartPosition = FormStartPosition.CenterParent;

                    if (inputPwd.ShowDialog(this) == DialogResult.OK)
                    {
                        // The entered code is compared case-insensitively with a value from the
                        // application's Properties settings. A wrong code shows an error and
                        // leaves the mode unchanged, and cancelling the input dialog does nothing.
                        if (string.Compare(inputPwd.EnteredText, PCAT.Properties.Settings.Default.PCAT, true) == 0)
                        {
                            ApplicationSettingsManager.Instance.FingerPrint = _fingerPrint;
                            ApplicationSettingsManager.Instance.Save();

                            Application.Restart();
                        }
                        else
                        {
                            MessageBoxes.ErrorBox("The entered unlock code is not recognised");
                        }
                    }
                }
            }
        }

        private void InitialiseSensorSchemaControls()
        {
            // In factory mode the grid is made read-only and bound to
            // Program.SensorSchemas.Sensors; otherwise the grid and both labels are hidden.
            if (ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint))
            {
                _sensorCalibrationInformationGridView.AllowUserToAddRows = false;
                _sensorCalibrationInformationGridView.AllowUserToDeleteRows = false;
                _sensorCalibrationInformationGridView.AllowUserToOrderColumns = false;
                _sensorCalibrationInformationGridView.AllowUserToResizeColumns = true;
                _sensorCalibrationInformationGridView.AllowUserToResizeRows = true;
                _sensorCalibrationInformationGridView.ReadOnly = true;
                _sensorCalibrationInformationGridView.RowHeadersVisible = false;
                _sensorCalibrationInformationGridView.DataSource = Program.SensorSchemas.Sensors;
                // Sizes whatever columns the grid has after the binding above.
                for (int i = 0; i < _sensorCalibrationInformationGridView.Columns.Count; i++)
                {
                    _sensorCalibrationInformationGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }

                _sensorCalibrationInformationGridView.Visible = true;
                _sensorCalibrationLabel.Visible = true;

                _sensorCalibrationVersionLabel.Visible = true;
                _sensorCalibrationVersionLabel.Text = Program.SensorSchemas.Version;
            }
            else
            {
                _sensorCalibrationInformationGridView.Visible = false;
                _sensorCalibrationLabel.Visible = false;

                _sensorCalibrationVersionLabel.Visible = false;
            }
        }

        /// <summary>
        /// The OK and Cancel buttons set DialogResult; only a close that is not Cancel validates
        /// and saves the two text fields.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs args)
        {
            // If cancel was pressed, ignore validation
            if (DialogResult == DialogResult.Cancel)
            {
                base.OnClosing(args);
                return;
            }

            // If the PressureTrack upload URL is changed, save it
            try
            {
                string newUrl = _uploadUrlTextBox.Text;
                string oldUrl = ApplicationSettingsManager.Instance.PressureTracUploadUrl;
                // Empty text, or text equal to the saved URL ignoring case, leaves the setting
                // untouched, so clearing the box never erases the stored URL.
                if (!string.IsNullOrEmpty(newUrl) && string.Compare(newUrl, oldUrl, true) != 0)
                {
                    if (!newUrl.ToUpper().StartsWith("HTTP://") && !newUrl.ToUpper().StartsWith("HTTPS://"))
                    {
                        throw new Exception("Upload URL must start with HTTP:// or HTTPS://");
                    }
                    else if (!string.IsNullOrEmpty(newUrl))
                    {
                        // Constructed only as a check: a malformed address throws, and the catch
                        // below reports it.
                        Uri url = new Uri(newUrl);
                    }

                    ApplicationSettingsManager.Instance.PressureTracUploadUrl = newUrl;
                    ApplicationSettingsManager.Instance.Save();
                }
            }
            catch (Exception e)
            {
                // After this error the URL keeps its old value, and closing continues on to the
                // log path step.
                MessageBoxes.ErrorBox("Failed to save PressureTrac upload URL:" +
                                      Environment.NewLine +
                                      Environment.NewLine +
                                      "Reason: " +
                                      Environment.NewLine +
                                      e.Message +
                                      Environment.NewLine +
                                      Environment.NewLine +
                                      "Upload URL will not be changed");
            }

            // if the log file location has changed, save it
            try
            {
                string newFileLocation = _logFileLocationTextBox.Text;
                string oldfileLocation = ApplicationSettingsManager.Instance.DeviceLogFilePath;
                if (!string.IsNullOrEmpty(newFileLocation) && string.Compare(newFileLocation, oldfileLocation, true) != 0)
                {
                    // Existence is tested first so IsDirectoryWritable only probes folders that
                    // exist; both conditions must hold before the path is saved.
                    if (System.IO.Directory.Exists(newFileLocation) && IsDirectoryWritable(newFileLocation))
                    {
                        ApplicationSettingsManager.Instance.DeviceLogFilePath = _logFileLocationTextBox.Text;
                        ApplicationSettingsManager.Instance.Save();
                    }
                    else
                    {
                        MessageBoxes.ErrorBox("Failed to update the log file location.  The location:" +
                                          Environment.NewLine +
                                          Environment.NewLine +
                                          newFileLocation +
                                          Environment.NewLine +
                                          Environment.NewLine +
                                          "does not exist or is not able to be written to");
                        // Only this failure path changes DialogResult; a URL failure above leaves
                        // it as the button set it.
                        DialogResult = DialogResult.None;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not set the log file location. Error: " + ex.ToString(), "Path error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            base.OnClosing(args);
        }
        /// <summary>
        /// Probes write access by creating a randomly named file with a buffer size of 1 and
        /// DeleteOnClose, so disposing the stream removes it. Any exception, such as from a missing
        /// folder, denied access, or a null or invalid path, returns false.
        /// </summary>
        public bool IsDirectoryWritable(string dirPath)
        {
            try
            {
                using (System.IO.FileStream fs = System.IO.File.Create(System.IO.Path.Combine(dirPath, System.IO.Path.GetRandomFileName()), 1, System.IO.FileOptions.DeleteOnClose))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form directly, and returning true marks the key as handled so the
            // base class does not process it again.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Picks the direction from FactoryModeActive rather than the button caption, then saves
        /// and restarts like the other handler.
        /// </summary>
        private void btnModeSwitch_Click(object sender, EventArgs args)
        {
            ApplicationSettingsManager.Instance.FingerPrint = ApplicationSettingsManager.Instance.FactoryModeActive(_fingerPrint) ? string.Empty : _fingerPrint;

            ApplicationSettingsManager.Instance.Save();

            Application.Restart();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and sets their properties while layout is suspended. okButton
        /// carries DialogResult.OK and cancelButton DialogResult.Cancel, which OnClosing inspects.
        /// The mode button's caption and the contents of the text boxes and the calibration grid
        /// are set later by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            okButton = new Button();
            cancelButton = new Button();
            groupBoxServerSettings = new GroupBox();
            _serverSettingsLabel = new Label();
            _uploadUrlTextBox = new TextBox();
            _uploadUrlLabel = new Label();
            _sensorCalibrationInformationGridView = new DataGridView();
            _sensorCalibrationLabel = new Label();
            _sensorCalibrationVersionLabel = new Label();
            _applicationModeButton = new Button();
            groupBoxLogFileLocation = new GroupBox();
            _logFileLocationTextBox = new TextBox();
            _logFileLocationLabel = new Label();
            groupBoxServerSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_sensorCalibrationInformationGridView).BeginInit();
            groupBoxLogFileLocation.SuspendLayout();
            SuspendLayout();
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(687, 488);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 13;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(606, 488);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 14;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // groupBoxServerSettings
            // 
            groupBoxServerSettings.Controls.Add(_serverSettingsLabel);
            groupBoxServerSettings.Controls.Add(_uploadUrlTextBox);
            groupBoxServerSettings.Controls.Add(_uploadUrlLabel);
            groupBoxServerSettings.Location = new System.Drawing.Point(13, 9);
            groupBoxServerSettings.Name = "groupBoxServerSettings";
            groupBoxServerSettings.Size = new System.Drawing.Size(755, 79);
            groupBoxServerSettings.TabIndex = 21;
            groupBoxServerSettings.TabStop = false;
            groupBoxServerSettings.Text = "Server Settings For Uploading Data";
            // 
            // _serverSettingsLabel
            // 
            _serverSettingsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _serverSettingsLabel.Location = new System.Drawing.Point(6, 18);
            _serverSettingsLabel.Name = "_serverSettingsLabel";
            _serverSettingsLabel.Size = new System.Drawing.Size(465, 34);
            _serverSettingsLabel.TabIndex = 28;
            _serverSettingsLabel.Text = "The upload URL should include the server's port number. \r\nFor example: https://u" +
    "pload.server.example:2113";
            // 
            // _uploadUrlTextBox
            // 
            _uploadUrlTextBox.Location = new System.Drawing.Point(123, 53);
            _uploadUrlTextBox.Name = "_uploadUrlTextBox";
            _uploadUrlTextBox.Size = new System.Drawing.Size(626, 20);
            _uploadUrlTextBox.TabIndex = 27;
            // 
            // _uploadUrlLabel
            // 
            _uploadUrlLabel.AutoSize = true;
            _uploadUrlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _uploadUrlLabel.Location = new System.Drawing.Point(6, 56);
            _uploadUrlLabel.Name = "_uploadUrlLabel";
            _uploadUrlLabel.Size = new System.Drawing.Size(111, 13);
            _uploadUrlLabel.TabIndex = 26;
            _uploadUrlLabel.Text = "PressureTrac URL";
            // 
            // _sensorCalibrationInformationGridView
            // 
            _sensorCalibrationInformationGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _sensorCalibrationInformationGridView.Location = new System.Drawing.Point(13, 168);
            _sensorCalibrationInformationGridView.Name = "_sensorCalibrationInformationGridView";
            _sensorCalibrationInformationGridView.Size = new System.Drawing.Size(749, 313);
            _sensorCalibrationInformationGridView.TabIndex = 33;
            // 
            // _sensorCalibrationLabel
            // 
            _sensorCalibrationLabel.AutoSize = true;
            _sensorCalibrationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _sensorCalibrationLabel.Location = new System.Drawing.Point(10, 152);
            _sensorCalibrationLabel.Name = "_sensorCalibrationLabel";
            _sensorCalibrationLabel.Size = new System.Drawing.Size(177, 13);
            _sensorCalibrationLabel.TabIndex = 34;
            _sensorCalibrationLabel.Text = "Sensor Calibration Information";
            // 
            // _sensorCalibrationVersionLabel
            // 
            _sensorCalibrationVersionLabel.AutoSize = true;
            _sensorCalibrationVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _sensorCalibrationVersionLabel.Location = new System.Drawing.Point(193, 152);
            _sensorCalibrationVersionLabel.Name = "_sensorCalibrationVersionLabel";
            _sensorCalibrationVersionLabel.Size = new System.Drawing.Size(41, 13);
            _sensorCalibrationVersionLabel.TabIndex = 34;
            _sensorCalibrationVersionLabel.Text = "version";
            // 
            // _applicationModeButton
            // 
            _applicationModeButton.Location = new System.Drawing.Point(13, 488);
            _applicationModeButton.Name = "_applicationModeButton";
            _applicationModeButton.Size = new System.Drawing.Size(142, 23);
            _applicationModeButton.TabIndex = 35;
            _applicationModeButton.UseVisualStyleBackColor = true;
            // 
            // groupBoxLogFileLocation
            // 
            groupBoxLogFileLocation.Controls.Add(_logFileLocationTextBox);
            groupBoxLogFileLocation.Controls.Add(_logFileLocationLabel);
            groupBoxLogFileLocation.Location = new System.Drawing.Point(12, 97);
            groupBoxLogFileLocation.Name = "groupBoxLogFileLocation";
            groupBoxLogFileLocation.Size = new System.Drawing.Size(755, 53);
            groupBoxLogFileLocation.TabIndex = 37;
            groupBoxLogFileLocation.TabStop = false;
            groupBoxLogFileLocation.Text = "Log File Location";
            // 
            // _logFileLocationTextBox
            // 
            _logFileLocationTextBox.Location = new System.Drawing.Point(98, 16);
            _logFileLocationTextBox.Name = "_logFileLocationTextBox";
            _logFileLocationTextBox.Size = new System.Drawing.Size(651, 20);
            _logFileLocationTextBox.TabIndex = 27;
            // 
            // _logFileLocationLabel
            // 
            _logFileLocationLabel.AutoSize = true;
            _logFileLocationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _logFileLocationLabel.Location = new System.Drawing.Point(6, 19);
            _logFileLocationLabel.Name = "_logFileLocationLabel";
            _logFileLocationLabel.Size = new System.Drawing.Size(86, 13);
            _logFileLocationLabel.TabIndex = 26;
            _logFileLocationLabel.Text = "Log File Path:";
            // 
            // SettingsDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(767, 516);
            Controls.Add(groupBoxLogFileLocation);
            Controls.Add(_applicationModeButton);
            Controls.Add(_sensorCalibrationVersionLabel);
            Controls.Add(_sensorCalibrationLabel);
            Controls.Add(_sensorCalibrationInformationGridView);
            Controls.Add(groupBoxServerSettings);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "SettingsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            groupBoxServerSettings.ResumeLayout(false);
            groupBoxServerSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_sensorCalibrationInformationGridView).EndInit();
            groupBoxLogFileLocation.ResumeLayout(false);
            groupBoxLogFileLocation.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
