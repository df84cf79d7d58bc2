/*
 * Lists serial ports from the Windows registry SERIALCOMM device map and classes each as a virtual
 * COM port, a hardware port or other by substrings in its registry value name. GetInformation
 * re-reads the registry on every call, and FindPort filters that fresh list.
 */
using log4net;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PCAT.IO
{
    public class SerialPortInformation
    {
        private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string HardwareName { get; set; }
        public string FriendlyName { get; set; }
        public SerialPortType Type { get; set; }

        public SerialPortInformation()
        {
            HardwareName = FriendlyName = string.Empty;
            this.Type = SerialPortType.Other;
        }

        /// <summary>
        /// Returns the port name, so a list control bound to these objects shows names such as
        /// COM3.
        /// </summary>
        public override string ToString()
        {
            return FriendlyName;
        }

        /// <summary>
        /// Accesses the registry to supply a list of serial ports (both hardware and software)
        /// </summary>
        /// <returns>A SerialPortInformation for all serial ports in registry</returns>
        public static IList<SerialPortInformation> GetInformation()
        {
            var ports = new List<SerialPortInformation>();

            try
            {
                using (var rootKey = Microsoft.Win32.Registry.LocalMachine)
                {
                    // Opened for reading only. If the key is absent, OpenSubKey returns null and
                    // the next line throws, which the catch turns into an empty list.
                    using (var serialCommKey = rootKey.OpenSubKey(@"Hardware\DEVICEMAP\SERIALCOMM", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        foreach (string valueName in serialCommKey.GetValueNames())
                        {
                            // The value name is the device name and becomes HardwareName. The
                            // value data is the port name and becomes FriendlyName.
                            var friendlyName = serialCommKey.GetValue(valueName).ToString();

                            var serialPort = new SerialPortInformation()
                            {
                                FriendlyName = friendlyName,
                                HardwareName = valueName
                            };

                            // VCP is tested first, so a name holding both VCP and SERIAL is
                            // classed as Vcp. ToUpper makes both tests ignore case.
                            if (valueName.ToUpper().Contains("VCP"))
                            {
                                serialPort.Type = SerialPortType.Vcp;
                            }
                            else if (valueName.ToUpper().Contains("SERIAL"))
                            {
                                serialPort.Type = SerialPortType.Hardware;
                            }
                            else
                            {
                                serialPort.Type = SerialPortType.Other;
                            }

                            ports.Add(serialPort);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure partway through returns the ports gathered so far instead of throwing.
                _logger.Error("Failed to get serial port information", ex);
            }

            return ports;
        }


        /// <summary>
        /// Matches the port name ignoring case and the type exactly, and returns null when nothing
        /// matches. For example, "com3" with Vcp finds COM3 only if its device name contains VCP.
        /// </summary>
        public static SerialPortInformation FindPort(string name, SerialPortType type)
        {
            return GetInformation().Where(p => string.Compare(p.FriendlyName, name, true) == 0 && p.Type == type).FirstOrDefault();
        }
    }
}
