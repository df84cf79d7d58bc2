using System.Drawing;
using System.Windows.Forms;

namespace PCAT.UI
{
    /// <summary>
    /// The borderless window shown while PCAT starts.
    /// </summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            var titleLabel = new Label { Text = "PCAT", Font = new Font(Font.FontFamily, 28F, FontStyle.Bold), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            var versionLabel = new Label { Text = "Version " + Program.GetApplicationVersionString() + " - starting...", Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleCenter };

            ClientSize = new Size(360, 160);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { titleLabel, versionLabel });
        }
    }
}
