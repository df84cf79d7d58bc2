using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PCAT.Settings;

namespace PCAT.UI
{
    /// <summary>
    /// First-use set-up: asks for the folders of the device logs and of the downloaded data,
    /// creates them, then saves the settings with FirstUse cleared.
    /// </summary>
    public class StartUpDlg : Form
    {
        private readonly ApplicationSettings _settings;
        private readonly TextBox _deviceLogFolderTextBox;
        private readonly TextBox _downloadFolderTextBox;

        /// <param name="settings">The settings to set up and save</param>
        public StartUpDlg(ApplicationSettings settings)
        {
            _settings = settings;

            var introLabel = new Label { Text = "Welcome to PCAT. Please choose where it keeps its files; missing folders are created.", Location = new Point(12, 12), Size = new Size(476, 34) };
            var deviceLogFolderLabel = new Label { Text = "Device log folder:", Location = new Point(12, 52), AutoSize = true };
            _deviceLogFolderTextBox = new TextBox { Text = settings.DeviceLogFilePath, Location = new Point(12, 70), Size = new Size(476, 20) };
            var downloadFolderLabel = new Label { Text = "Downloaded data folder:", Location = new Point(12, 100), AutoSize = true };
            _downloadFolderTextBox = new TextBox { Text = settings.DownloadFilePath, Location = new Point(12, 118), Size = new Size(476, 20) };
            var okButton = new Button { Text = "OK", Location = new Point(413, 152) };
            okButton.Click += OnOkButtonClicked;

            Text = "PCAT First Use Set-up";
            ClientSize = new Size(500, 187);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = okButton;
            Controls.AddRange(new Control[] { introLabel, deviceLogFolderLabel, _deviceLogFolderTextBox, downloadFolderLabel, _downloadFolderTextBox, okButton });
        }

        /// <summary>
        /// Creates both folders and saves the settings; on a failure the dialog stays open.
        /// </summary>
        private void OnOkButtonClicked(object sender, EventArgs args)
        {
            try
            {
                Directory.CreateDirectory(_deviceLogFolderTextBox.Text);
                Directory.CreateDirectory(_downloadFolderTextBox.Text);
            }
            catch (Exception ex)
            {
                MessageBoxes.ErrorBox("Failed to create the folder:{0}{0}{1}", Environment.NewLine, ex.Message);
                return;
            }

            _settings.DeviceLogFilePath = _deviceLogFolderTextBox.Text;
            _settings.DownloadFilePath = _downloadFolderTextBox.Text;
            _settings.FirstUse = false;
            _settings.Save();

            DialogResult = DialogResult.OK;
        }
    }
}
