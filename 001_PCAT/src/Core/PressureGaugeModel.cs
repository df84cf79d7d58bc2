namespace PCAT.Core
{
    /// <summary>
    /// The model of the connected pressure gauge/controller, found from its *IDN? reply.
    /// </summary>
    public enum PressureGaugeModel
    {
        Unknown,
        Pace1000,
        Pace5000,
        Pace6000
    }
}
