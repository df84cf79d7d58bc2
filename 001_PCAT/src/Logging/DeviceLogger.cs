/*
 * Appends timestamped lines to a text file for each device, named from the device type and serial
 * number, in the configured device log folder. One static lock serialises every write in this
 * process, and each write opens, appends and closes the file, so lines from different threads
 * never mix. Failures are logged and shown in an error box instead of being thrown, so callers
 * carry on after a lost line.
 */
using System;
using System.IO;
using PCAT.Settings;
using PCAT.UI;
using PCAT.Core.Extensions;

namespace PCAT.Logging
{
    public static class DeviceLogger
    {
        private static object _locker = new object();
        private readonly static log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void WriteLine(String serialNumber, DeviceType type, String message)
        {
            lock (_locker)
            {
                try
                {
                    // Thrown inside the try, so an empty serial number ends in the error box like
                    // any file failure and never reaches the caller.
                    if (String.IsNullOrEmpty(serialNumber)) throw new ArgumentException("Device serial number cannot be empty", "serialNumber");

                    // For example, Osprey with serial 12345 appends to Osprey_12345.txt. Passing
                    // true selects append mode, which creates the file if it is absent.
                    using (var writer = new StreamWriter(
                        Path.Combine(ApplicationSettingsManager.Instance.DeviceLogFilePath, string.Format("{0}_{1}.txt", type, serialNumber)),
                        true))
                    {
                        // Format the string with the DateTime
                        var line = string.Format("{0} {1}", DateTime.Now.ToLogString(), message);
                        writer.WriteLine(line);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to write to device log", ex);
                    ShowErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Formats first, then takes the lock inside the other overload. A format string whose
        /// braces do not match its args is reported the same way as a write failure.
        /// </summary>
        public static void WriteLine(String serialNumber, DeviceType type, String format, params Object[] args)
        {
            try
            {
                WriteLine(serialNumber, type, string.Format(format, args));
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to write to device log", ex);
                ShowErrorMessage(ex);
            }
        }

        private static void ShowErrorMessage(Exception e)
        {
            MessageBoxes.ErrorBox(
                     "Failed to write to the device log!" + Environment.NewLine
                     + Environment.NewLine
                     + "Reason:" + Environment.NewLine
                     + e.Message + Environment.NewLine
                     + Environment.NewLine
                     + "All records of device configuration and test must be logged and kept" + Environment.NewLine
                     + Environment.NewLine
                     + "Please contact Valvitix support for assistance"
                );
        }

        /// <summary>
        /// Writes a new line into the device's log file
        /// </summary>
        /// <param name="serialNumber">Device serial number</param>
        public static void WriteEmptyLine(String serialNumber, DeviceType type)
        {
            // Uses the same file naming and lock as WriteLine, but the serial number is not
            // checked and is used as given.
            lock (_locker)
            {
                try
                {
                    using (var writer = new StreamWriter(
                        Path.Combine(ApplicationSettingsManager.Instance.DeviceLogFilePath, string.Format("{0}_{1}.txt", type, serialNumber)),
                        true))
                    {
                        writer.WriteLine();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Failed to write to device log", ex);
                    ShowErrorMessage(ex);
                }
            }
        }
    }
}
