using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;

namespace PCAT.UI
{
    /// <summary>
    /// Shows PCAT's own log: the file its log appender writes.
    /// </summary>
    public class PCATLogDlg : PCATLogMCADlg
    {
        public PCATLogDlg()
            : base(ReadLog())
        {
            Text = "PCAT Log";
        }

        /// <summary>
        /// Reads the log file while the appender keeps it open; empty when there is none.
        /// </summary>
        private static string ReadLog()
        {
            var appender = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().FirstOrDefault();

            if (appender == null || !File.Exists(appender.File))
            {
                return string.Empty;
            }

            using (var stream = new FileStream(appender.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
