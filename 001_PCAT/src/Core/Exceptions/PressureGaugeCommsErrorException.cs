namespace PCAT.Core.Exceptions
{
    /// <summary>
    /// The gauge answered with a comms error.
    /// </summary>
    public class PressureGaugeCommsErrorException : PressureGaugeException
    {
        public PressureGaugeCommsErrorException(string response) : base("Pressure gauge reported a comms error: {0}", response)
        {
        }
    }
}
