using System;
using System.Collections.Generic;
using System.IO;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// The channels a binary report describes, in the order their data is packed: I2C, analogue,
    /// analogue pressure, digital inputs, digital outputs.
    /// </summary>
    public class BinaryMessageDeviceChannels
    {
        /// <summary>
        /// Each channel is described by 5 bytes: channel number, measurement unit, the information
        /// byte (bit 7 min/max enabled, bits 0-6 multiplier, as BinaryMessageChannel.GetInformation
        /// packs it) and the count scaler as an unsigned short in the stream's byte order.
        /// </summary>
        public const int CHANNEL_DEFINITION_SIZE = 5;

        private readonly List<BinaryMessageChannel> _channels = new List<BinaryMessageChannel>();

        public IEnumerable<BinaryMessageChannel> Channels
        {
            get { return _channels; }
        }

        public int Count
        {
            get { return _channels.Count; }
        }

        public BinaryMessageChannel this[int index]
        {
            get { return _channels[index]; }
        }

        /// <summary>
        /// Reads one channel definition per channel announced in the counts, replacing any read
        /// before. Throws IOException when the stream ends first.
        /// </summary>
        public void Read(BinaryMessageStream stream, BinaryMessageChannelCount counts)
        {
            _channels.Clear();

            ReadChannels(stream, ChannelType.I2C, counts.I2CCount);
            ReadChannels(stream, ChannelType.AnalogueInput, counts.AnalogueInputCount);
            ReadChannels(stream, ChannelType.AnaloguePressure, counts.AnaloguePressureCount);
            ReadChannels(stream, ChannelType.DigitalInput, counts.DigitalInputCount);
            ReadChannels(stream, ChannelType.DigitalOutput, counts.DigitalOutputCount);
        }

        /// <summary>
        /// Bytes of one hour of data: 3600 / logRate samples of every channel packed back to back,
        /// padded to a whole byte, then one CRC byte.
        /// </summary>
        public int CalculateHourlyDataSize(int logRate)
        {
            int bitsPerSample = 0;

            foreach (BinaryMessageChannel channel in _channels)
            {
                bitsPerSample += GetBitsPerReading(channel);
            }

            int bits = (Core.Constants.SECONDS_IN_HOUR / logRate) * bitsPerSample;

            return ((bits + 7) / 8) + 1;
        }

        /// <summary>
        /// Bytes of the 24 hours of a daily report.
        /// </summary>
        public int CalculateRequiredDataLength(int logRate)
        {
            return Core.Constants.HOURS_IN_DAY * CalculateHourlyDataSize(logRate);
        }

        private void ReadChannels(BinaryMessageStream stream, ChannelType type, int count)
        {
            for (int n = 0; n < count; n++)
            {
                if (!stream.DataAvailable(CHANNEL_DEFINITION_SIZE))
                {
                    throw new IOException("Not enough data in stream");
                }

                BinaryMessageChannel channel = new BinaryMessageChannel();
                channel.Type = type;
                channel.Number = stream.ReadByte();
                channel.MeasurementUnit = stream.ReadByte();

                int information = stream.ReadByte();
                channel.MinMaxEnabled = (information & 0x80) != 0;
                channel.Multiplier = information & 0x7F;

                channel.CountScaler = stream.ReadUnsignedShort();

                _channels.Add(channel);
            }
        }

        /// <summary>
        /// Bits one sample of the channel takes, as BinaryReport reads them: the average, plus min
        /// and max when enabled, and 2 alarm bits except for digital outputs.
        /// </summary>
        private static int GetBitsPerReading(BinaryMessageChannel channel)
        {
            int values = channel.MinMaxEnabled ? 3 : 1;

            switch (channel.Type)
            {
                case ChannelType.I2C:
                    return values * BinaryMessageChannel.I2C_BITS_PER_READING + BinaryMessageChannel.ALARM_BITS_PER_READING;
                case ChannelType.AnalogueInput:
                    return values * BinaryMessageChannel.ANALOGUE_BITS_PER_READING + BinaryMessageChannel.ALARM_BITS_PER_READING;
                case ChannelType.AnaloguePressure:
                    return values * BinaryMessageChannel.ANALOGUE_PRESSURE_BITS_PER_READING + BinaryMessageChannel.ALARM_BITS_PER_READING;
                case ChannelType.DigitalInput:
                    return values * BinaryMessageChannel.DIGITAL_INPUT_BITS_PER_READING + BinaryMessageChannel.ALARM_BITS_PER_READING;
                case ChannelType.DigitalOutput:
                    return values * BinaryMessageChannel.DIGITAL_OUTPUT_BITS_PER_READING;
                default:
                    return 0;
            }
        }
    }
}
