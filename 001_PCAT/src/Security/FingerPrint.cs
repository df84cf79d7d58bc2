using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace PCAT.Security
{
    /// <summary>
    /// This machine's fingerprint. Factory mode is active when the fingerprint stored in the
    /// settings equals it.
    /// </summary>
    public static class FingerPrint
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Files that hold the machine's id on Linux, for platforms without WMI.
        /// </summary>
        private static readonly string[] MACHINE_ID_FILES = { "/etc/machine-id", "/var/lib/dbus/machine-id" };

        /// <summary>
        /// Gets the fingerprint: a hash of the machine's identifiers, as groups of hex digits, e.g.
        /// "1A2B-3C4D-...". It is never empty and stays the same on one machine. It is computed
        /// on every read, which can be slow, because it asks WMI.
        /// </summary>
        public static string Value
        {
            get
            {
                var identifiers = new List<string>
                {
                    ReadWmi("Win32_Processor", "ProcessorId"),
                    ReadWmi("Win32_BaseBoard", "SerialNumber"),
                    ReadWmi("Win32_BIOS", "SerialNumber"),
                    ReadMachineIdFile(),
                    Environment.MachineName
                };

                byte[] hash;
                using (var sha = SHA256.Create())
                {
                    hash = sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", identifiers)));
                }

                var hex = BitConverter.ToString(hash, 0, 16).Replace("-", string.Empty);
                return string.Join("-", Enumerable.Range(0, hex.Length / 4).Select(i => hex.Substring(i * 4, 4)));
            }
        }

        /// <summary>
        /// Reads one property of the first WMI object of a class; empty when WMI does not have it
        /// or is not implemented on this platform.
        /// </summary>
        private static string ReadWmi(string className, string propertyName)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1}", propertyName, className)))
                {
                    var value = searcher.Get()
                        .Cast<ManagementObject>()
                        .Select(x => x.GetPropertyValue(propertyName))
                        .FirstOrDefault(x => x != null);

                    return value == null ? string.Empty : value.ToString().Trim();
                }
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("WMI {0}.{1} is not available: {2}", className, propertyName, ex.Message);
                return string.Empty;
            }
        }

        private static string ReadMachineIdFile()
        {
            foreach (var file in MACHINE_ID_FILES)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        return File.ReadAllText(file).Trim();
                    }
                }
                catch (Exception ex)
                {
                    _logger.DebugFormat("Could not read {0}: {1}", file, ex.Message);
                }
            }

            return string.Empty;
        }
    }
}
