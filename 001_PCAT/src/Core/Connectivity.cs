using System.Net.NetworkInformation;

namespace PCAT.Core
{
    /// <summary>
    /// Tells whether the machine has a network connection.
    /// </summary>
    public static class Connectivity
    {
        /// <summary>
        /// True when a network interface other than loopback or a tunnel is up. It asks the
        /// operating system only, so it returns at once.
        /// </summary>
        public static bool InternetAvailable
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }
    }
}
