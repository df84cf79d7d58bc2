namespace PCAT.IO
{
    /// <summary>
    /// The kind of a serial port, from its driver's device name: Vcp ports (USB virtual COM ports)
    /// lead to Osprey units, Hardware ports to the pressure gauge.
    /// </summary>
    public enum SerialPortType
    {
        Other,
        Vcp,
        Hardware
    }
}
