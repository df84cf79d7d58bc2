using System;
using System.IO;
using PCAT.Logging;

namespace PCAT
{
    /// <summary>
    /// Where PCAT keeps its settings, logs and data files. Everything lies under the user's local
    /// application data folder.
    /// </summary>
    public static class PCATApplication
    {
        /// <summary>
        /// The folder of the settings file and the application log.
        /// </summary>
        public static readonly string DEFAULT_APPLICATION_FILE_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PCAT");

        /// <summary>
        /// The full path of the JSON settings file.
        /// </summary>
        public static readonly string SETTINGS_FILENAME = Path.Combine(DEFAULT_APPLICATION_FILE_PATH, "PCATSettings.json");

        /// <summary>
        /// The default folder of the per-device log files.
        /// </summary>
        public static readonly string DEFAULT_DEVICE_LOG_FILE_PATH = Path.Combine(DEFAULT_APPLICATION_FILE_PATH, "DeviceLogs");

        /// <summary>
        /// The default folder of the data files downloaded from units.
        /// </summary>
        public static readonly string DEFAULT_DOWNLOAD_FILE_PATH = Path.Combine(DEFAULT_APPLICATION_FILE_PATH, "Downloads");

        /// <summary>
        /// The default folder that uploaded data files are moved to.
        /// </summary>
        public static readonly string DEFAULT_UPLOADED_FILE_PATH = Path.Combine(DEFAULT_APPLICATION_FILE_PATH, "Uploaded");

        /// <summary>
        /// Gives the full path of the MCA log of a unit, e.g. "{logFilePath}/MCA_02312345.txt".
        /// </summary>
        /// <param name="logFilePath">The folder of the log</param>
        /// <param name="serialNumber">The unit's serial number</param>
        public static string CreateMcaLogFilename(string logFilePath, string serialNumber)
        {
            return Path.Combine(logFilePath, string.Format("{0}_{1}.txt", DeviceType.MCA, serialNumber));
        }
    }
}
