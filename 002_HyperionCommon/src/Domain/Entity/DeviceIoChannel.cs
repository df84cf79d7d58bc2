/*
 * Defines the device I/O channel entity, keyed by a composite DeviceIoChannelId of a Device, a
 * channel number and a channel id. The three-argument constructor fills in the id created by the
 * default one.
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
    public class DeviceIoChannel : EntityBase<DeviceIoChannelId>
    {
        public DeviceIoChannel()
        {
            this.Id = new DeviceIoChannelId();
        }

        public DeviceIoChannel(Device device, Int32 channelNumber, Int32 channelId)
            : this()
        {
            this.Id.Device = device;
            this.Id.ChannelNumber = channelNumber;
            this.Id.ChannelId = channelId;
        }

        protected override void Validate()
        {
        }

        public override string ToString()
        {
            return this.Id.ToString();
        }
    }

    public class DeviceIoChannelId
    {
        public Device Device { get; set; }
        public Int32 ChannelNumber { get; set; }
        public Int32 ChannelId { get; set; }

        public DeviceIoChannelId()
        {
            this.Device = null;
            this.ChannelNumber = 0;
            this.ChannelId = 0;
        }

        public DeviceIoChannelId(Device device, Int32 channelNumber, Int32 channelId)
        {
            this.Device = device;
            this.ChannelNumber = channelNumber;
            this.ChannelId = channelId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return (false);

            DeviceIoChannelId comparee = obj as DeviceIoChannelId;
            if (comparee == null)
                return (false);

            // Equal only when device Id, channel number and channel id all match; a null Device on
            // either side throws NullReferenceException.
            return this.Device.Id == comparee.Device.Id && this.ChannelNumber == comparee.ChannelNumber && this.ChannelId == comparee.ChannelId;
        }

        public override int GetHashCode()
        {
            // XORs the three hashes. For example, channel number 2 with channel id 5 hashes the
            // same as channel number 5 with channel id 2 on the same device, since 2^5 equals 5^2.
            return this.Device.GetHashCode() ^ this.ChannelNumber.GetHashCode() ^ this.ChannelId.GetHashCode();
        }

        public override string ToString()
        {
            // The text carries the device Id and the channel id; ChannelNumber is not included.
            return String.Format("DeviceId={0},ChannelId={1}", this.Device.Id, this.ChannelId);
        }
    }
}
