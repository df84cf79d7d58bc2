namespace PCAT.Logging
{
    /// <summary>
    /// The kind of device a log line is about. The name is part of the device log's file name
    /// ("{type}_{serial}.txt"), so the names must not change.
    /// </summary>
    public enum DeviceType
    {
        Osprey,
        MCA,
        OspreyDualAdapter,
        Minarc
    }
}
