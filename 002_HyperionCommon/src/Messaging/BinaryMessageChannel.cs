/*
 * Describes one channel of a binary message: its type, number, unit, min/max and multiplier
 * settings, and its readings. It also fixes the bit width of one reading for each kind of channel.
 * GetInformation packs the min/max flag and the multiplier into a single byte.
 */
using System;
using System.Collections.Generic;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Messaging
{
    public class BinaryMessageChannel
    {
        public const int BITS_PER_READING_12 = 12;

        public const int BITS_PER_READING_16 = 16;


        public const int I2C_BITS_PER_READING = BITS_PER_READING_12;

        public const int ANALOGUE_BITS_PER_READING = BITS_PER_READING_12;

        public const int ANALOGUE_PRESSURE_BITS_PER_READING = BITS_PER_READING_12;

        public const int DIGITAL_INPUT_BITS_PER_READING = BITS_PER_READING_16;

        public const int DIGITAL_OUTPUT_BITS_PER_READING = BITS_PER_READING_16;

        public const int ALARM_BITS_PER_READING = 2;

        public ChannelType Type { get; set; }

        public int Number { get; set; }

        public int MeasurementUnit { get; set; }

        public bool MinMaxEnabled { get; set; }

        public int Multiplier { get; set; }

        public int CountScaler { get; set; }

        /// <summary>
        /// The setter is protected, so outside code fills this list in place rather than replacing
        /// it.
        /// </summary>
        public List<BinaryMessageReading> Readings { get; protected set; }

        public BinaryMessageChannel()
        {
            Type = ChannelType.Unknown;
            Number = 0;
            MeasurementUnit = 0;
            MinMaxEnabled = false;
            Multiplier = 0;
            CountScaler = 0;
            Readings = new List<BinaryMessageReading>();
        }

        public override string ToString()
        {
            return string.Format("Number={0}, Type={1}, Unit={2}, Multi={3}, MinMax={4}, CountScaler={5}", Number, Type, MeasurementUnit, Multiplier, MinMaxEnabled, CountScaler);
        }

        public byte GetInformation()
        {
            // Bit 7 holds the min/max flag and bits 0 to 6 hold the multiplier. With MinMax on and
            // Multiplier 5, the result is 0x80 | 0x05 = 0x85.
            byte information = (byte)(MinMaxEnabled ? 0x80 : 0x00);
            // The 0x7F mask keeps the multiplier out of bit 7; a multiplier of 200 (0xC8) becomes
            // 0x48, which is 72.
            information |= (byte)((Multiplier & 0x7F));
            return information;
        }
    }
}
