using System.Drawing;
using System.Windows.Forms;

namespace PCAT.UI
{
    /// <summary>
    /// A small borderless window that asks the user to wait while a long operation runs.
    /// </summary>
    public class WaitIndicator : Form
    {
        private readonly Label _messageLabel;

        /// <summary>
        /// Gets or sets the message shown.
        /// </summary>
        public string MessageText
        {
            get { return _messageLabel.Text; }
            set { _messageLabel.Text = value; }
        }

        public WaitIndicator()
        {
            _messageLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 11F) };

            Text = "PCAT";
            ClientSize = new Size(320, 90);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            Cursor = Cursors.WaitCursor;
            Controls.Add(_messageLabel);
        }
    }
}
