namespace PCAT.Core
{
    /// <summary>
    /// The device a worker thread works on.
    /// </summary>
    public class ThreadOperationParameters
    {
        public string DeviceSerial { get; set; }

        public string PortName { get; set; }
    }
}
