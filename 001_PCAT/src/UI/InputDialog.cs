using System.Drawing;
using System.Windows.Forms;

namespace PCAT.UI
{
    /// <summary>
    /// Asks the user for one line of text, hidden as it is typed.
    /// </summary>
    public class InputDialog : Form
    {
        private readonly TextBox _inputTextBox;

        /// <summary>
        /// Gets the text the user entered.
        /// </summary>
        public string EnteredText
        {
            get { return _inputTextBox.Text; }
        }

        public InputDialog(string caption, string message)
        {
            var messageLabel = new Label { Text = message, Location = new Point(12, 12), Size = new Size(360, 34) };
            _inputTextBox = new TextBox { Location = new Point(12, 50), Size = new Size(360, 20), UseSystemPasswordChar = true };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 82) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 82) };

            Text = caption;
            ClientSize = new Size(384, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { messageLabel, _inputTextBox, okButton, cancelButton });
        }
    }
}
