namespace PCAT.Core.Exceptions
{
    /// <summary>
    /// The operation is not available on the connected gauge model.
    /// </summary>
    public class UnsupportedPressureGaugeException : PressureGaugeException
    {
        public UnsupportedPressureGaugeException(PressureGaugeModel model) : base("The operation is not supported by the pressure gauge model {0}", model)
        {
        }
    }
}
