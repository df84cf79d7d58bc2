/*
 * Defines the device command entity, keyed by a composite DeviceCommandId made of a Device and a
 * command number. Both constructors start from a fresh, empty id, and the two-argument form then
 * fills in its parts.
 */
using System;

namespace Hyperion.Common.Domain.Entity
{
    public class DeviceCommand : EntityBase<DeviceCommandId>
    {
        public DeviceCommand()
        {
            this.Id = new DeviceCommandId();
        }

        public DeviceCommand(Device device, Int32 commandId)
            : this()
        {
            this.Id.Device = device;
            this.Id.CommandId = commandId;
        }

        protected override void Validate()
        {
        }

        public override string ToString()
        {
            return this.Id.ToString();
        }
    }

    public class DeviceCommandId
    {
        public Device Device { get; set; }
        public Int32 CommandId { get; set; }

        public DeviceCommandId()
        {
            this.Device = null;
            this.CommandId = 0;
        }

        public DeviceCommandId(Device device, Int32 commandId)
        {
            this.Device = device;
            this.CommandId = commandId;
        }

        /// <summary>
        /// Two ids are equal when their devices have the same Id and their command numbers match.
        /// Both Device references must be non-null, or the comparison throws
        /// NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return (false);

            DeviceCommandId comparee = obj as DeviceCommandId;
            if (comparee == null)
                return (false);

            return this.Device.Id == comparee.Device.Id && this.CommandId == comparee.CommandId;
        }

        public override int GetHashCode()
        {
            // Combines the Device object's own hash with the command number by XOR.
            return this.Device.GetHashCode() ^ this.CommandId.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("DeviceId={0},CommandId={1}", this.Device.Id, this.CommandId);
        }
    }
}
