using System.Windows.Forms;
using PCAT.PressureGauge;

namespace PCAT.Controls
{
    /// <summary>
    /// Lists the modules of the connected pressure gauge.
    /// </summary>
    public class GaugeModulesComboBox : ComboBox
    {
        /// <summary>
        /// Gets the selected module, or null when none is selected.
        /// </summary>
        public GaugeModule SelectedModule
        {
            get { return SelectedItem as GaugeModule; }
        }

        /// <summary>
        /// Gets the selected module's number, or GaugeModule.INVALID_GAUGE_NUMBER when none is
        /// selected.
        /// </summary>
        public int SelectedModuleNumber
        {
            get { return SelectedModule == null ? GaugeModule.INVALID_GAUGE_NUMBER : SelectedModule.Number; }
        }
    }
}
