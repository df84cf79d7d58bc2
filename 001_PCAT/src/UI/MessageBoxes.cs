using System.Windows.Forms;

namespace PCAT.UI
{
    /// <summary>
    /// PCAT's modal message boxes. A message is formatted only when arguments are given, so plain
    /// text may hold braces.
    /// </summary>
    public static class MessageBoxes
    {
        private const string CAPTION = "PCAT";

        public static void ErrorBox(string message)
        {
            MessageBox.Show(message, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ErrorBox(string format, params object[] args)
        {
            ErrorBox(Format(format, args));
        }

        public static void InfoBox(string format, params object[] args)
        {
            MessageBox.Show(Format(format, args), CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Asks a question with Yes and No buttons.
        /// </summary>
        public static DialogResult Question(string message)
        {
            return MessageBox.Show(message, CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
