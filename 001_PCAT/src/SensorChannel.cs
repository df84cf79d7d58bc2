namespace PCAT
{
    /// <summary>
    /// Maps a sensor's bus address to its name.
    /// </summary>
    public class SensorChannel
    {
        /// <summary>
        /// Gets or sets the address as decimal text, e.g. "72".
        /// </summary>
        public string Address { get; set; }

        public string ChannelName { get; set; }
    }
}
