using System.Windows.Forms;

namespace PCAT.Controls
{
    /// <summary>
    /// Lists the sensors of the MCA adapter by description: the unit's sensors after its own
    /// channel 1 sensor, in channel order.
    /// </summary>
    public class McaSensorComboBox : ComboBox
    {
        /// <summary>
        /// The channel of the first item; channel 1 is the unit's own sensor.
        /// </summary>
        private const int FIRST_MCA_CHANNEL = 2;

        /// <summary>
        /// Gets the channel number of the selected sensor, or 0 when none is selected.
        /// </summary>
        public int SelectedChannelNumber
        {
            get { return SelectedIndex < 0 ? 0 : SelectedIndex + FIRST_MCA_CHANNEL; }
        }

        /// <summary>
        /// True when the list holds any sensor.
        /// </summary>
        public bool Any()
        {
            return Items.Count > 0;
        }
    }
}
