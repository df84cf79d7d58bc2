using System.Windows.Forms;
using PCAT.Core;
using PCAT.Core.Extensions;

namespace PCAT.Controls
{
    /// <summary>
    /// Lists the units PCAT shows pressures in; its items are SupportedUnitOfMeasurement entries.
    /// </summary>
    public class UnitOfMeasurementComboBox : ComboBox
    {
        /// <summary>
        /// Gets the selected unit, or Unknown when none is selected.
        /// </summary>
        public UnitOfMeasurementId SelectedUnit
        {
            get
            {
                var unit = SelectedItem as SupportedUnitOfMeasurement;
                return unit == null ? UnitOfMeasurementId.Unknown : unit.Id;
            }
        }

        /// <summary>
        /// Gets the selected unit's abbreviation, e.g. "mbar"; empty when none is selected.
        /// </summary>
        public string SelectedAbbreviation
        {
            get { return SelectedUnit.GetAbbreviation(); }
        }
    }
}
