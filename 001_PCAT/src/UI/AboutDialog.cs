using System.Drawing;
using System.Windows.Forms;

namespace PCAT.UI
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            var aboutLabel = new Label
            {
                Text = "PCAT" + System.Environment.NewLine + "Version " + Program.GetApplicationVersionString(),
                Font = new Font(Font.FontFamily, 12F),
                Location = new Point(12, 12),
                Size = new Size(276, 60),
                TextAlign = ContentAlignment.MiddleCenter
            };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 84) };

            Text = "About PCAT";
            ClientSize = new Size(300, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = okButton;
            Controls.AddRange(new Control[] { aboutLabel, okButton });
        }
    }
}
