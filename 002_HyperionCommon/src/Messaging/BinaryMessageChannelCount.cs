/*
 * Overlays a packed three-byte layout that stores channel counts as 4-bit nibbles, and decodes
 * them through read-only properties. Pack = 1 keeps the bytes adjacent, so SIZE is 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Hyperion.Common.Messaging
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BinaryMessageChannelCount
    {
        public static readonly Int32 SIZE = Marshal.SizeOf(typeof(BinaryMessageChannelCount));

        Byte _i2cAndAnalogueInputCounts;

        Byte _analoguePressureAndDigitalInputCounts;

        Byte _digitalOutputCount;

        public Int32 I2CCount
        {
            get
            {
                // Takes the high nibble of the first byte. For example, 0x35 gives an I2C count of
                // 3, and its low nibble gives an analogue input count of 5.
                return (this._i2cAndAnalogueInputCounts & 0xF0) >> 4;
            }
        }

        public Int32 AnalogueInputCount
        {
            get
            {
                return (this._i2cAndAnalogueInputCounts & 0x0F);
            }
        }

        public Int32 AnaloguePressureCount
        {
            get
            {
                return (this._analoguePressureAndDigitalInputCounts & 0xF0) >> 4;
            }
        }

        public Int32 DigitalInputCount
        {
            get
            {
                return (this._analoguePressureAndDigitalInputCounts & 0x0F);
            }
        }

        public Int32 DigitalOutputCount
        {
            get
            {
                // Reads only the high nibble of the third byte; its low nibble adds to no count.
                return (this._digitalOutputCount & 0xF0) >> 4;
            }
        }

        public Int32 Count
        {
            get
            {
                // Sums the five nibble counts, each 0 to 15, so the total ranges from 0 to 75.
                Int32 count = 0;

                count += this.I2CCount;
                count += this.AnalogueInputCount;
                count += this.AnaloguePressureCount;
                count += this.DigitalInputCount;
                count += this.DigitalOutputCount;

                return count;
            }
        }
    }
}
