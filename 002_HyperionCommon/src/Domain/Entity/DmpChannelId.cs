namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Composite key of DmpChannel: the Dmp and the channel number. Two keys are equal when their
    /// Dmp Ids and channel numbers match; Dmp must be set on both before comparing or hashing.
    /// </summary>
    public class DmpChannelId
    {
        public Dmp Dmp { get; set; }

        public int ChannelNumber { get; set; }

        public DmpChannelId()
        {
            Dmp = null;
            ChannelNumber = 0;
        }

        public DmpChannelId(Dmp dmp, int channelNumber)
        {
            Dmp = dmp;
            ChannelNumber = channelNumber;
        }

        public override bool Equals(object obj)
        {
            DmpChannelId other = obj as DmpChannelId;

            if (other == null)
            {
                return false;
            }

            return Dmp.Id == other.Dmp.Id && ChannelNumber == other.ChannelNumber;
        }

        public override int GetHashCode()
        {
            return Dmp.Id.GetHashCode() ^ ChannelNumber.GetHashCode();
        }
    }
}
