namespace PCAT.Core
{
    /// <summary>
    /// One entry of the settings' list of selectable units. Both members are properties, because
    /// the unit combo box binds them as its value and display members.
    /// </summary>
    public class SupportedUnitOfMeasurement
    {
        public UnitOfMeasurementId Id { get; set; }

        public string Abbreviation { get; set; }
    }
}
