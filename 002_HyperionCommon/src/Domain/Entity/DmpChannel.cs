namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// One measurement channel of a Dmp: the sensor on it and how its values are displayed.
    /// </summary>
    public class DmpChannel : EntityBase<DmpChannelId>
    {
        /// <summary>
        /// The sensor type on this channel.
        /// </summary>
        public virtual IoChannel IoChannel { get; set; }

        public virtual DisplaySetting DisplaySetting { get; set; }

        /// <summary>
        /// True while the channel's settings are to be requested from the device, as with
        /// DmpCommand.Request.
        /// </summary>
        public virtual bool Request { get; set; }

        public DmpChannel()
        {
            Id = new DmpChannelId();
            IoChannel = null;
            DisplaySetting = null;
            Request = false;
        }

        public DmpChannel(Dmp dmp, int channelNumber)
            : this()
        {
            Id.Dmp = dmp;
            Id.ChannelNumber = channelNumber;
        }

        protected override void Validate()
        {
        }
    }
}
