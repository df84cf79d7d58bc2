namespace PCAT.Core
{
    /// <summary>
    /// The requested state of a pressure controller's output.
    /// </summary>
    public enum PressureGaugeOutputState
    {
        Off,
        On
    }
}
