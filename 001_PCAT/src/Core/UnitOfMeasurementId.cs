namespace PCAT.Core
{
    /// <summary>
    /// Identifies a pressure unit. The settings file stores members by name, so the names must not
    /// change.
    /// </summary>
    public enum UnitOfMeasurementId
    {
        /// <summary>
        /// No unit, or a unit that was not recognised.
        /// </summary>
        Unknown,
        Millibar,
        Bar,
        Psi,
        Kilopascal,
        Megapascal,
        Pascal
    }
}
