/*
 * Checks binary and text message decoding: the CRC helpers against fixed check values, and
 * BinaryCommandProcessor on hand-built little-endian messages. Header writes the fixed message
 * header and rewinds. DailyReport appends a daily header, two channel descriptors, a block per
 * hour and a footer whose last two bytes receive the whole-message CRC. Its optional tamper action
 * runs before that CRC is computed, so a test can break an inner checksum while the outer one
 * still matches; changing the buffer after DailyReport returns breaks the outer one instead.
 * ProcessReport runs the processor and collects its warnings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;
using Hyperion.Common.Messaging;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class MessagingTests
    {
        /// <summary>
        /// The nine ASCII digits are the usual CRC check input, so each polynomial or initial value
        /// has one expected result.
        /// </summary>
        private static readonly byte[] CheckInput = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Crc8GivesTheCheckValueOfItsPolynomial()
        {
            Assert.Equal(0xF4, new Crc8(CRC8_POLY.CRC8_CCITT).Checksum(CheckInput));
            Assert.Equal(0x37, new Crc8(CRC8_POLY.CRC8_SAE_J1850).Checksum(CheckInput));
        }

        [Fact]
        public void Crc16StartsFromTheGivenInitialValue()
        {
            Assert.Equal(0x31C3, new Crc16(InitialCrcValue.Zeros).ComputeChecksum(CheckInput));
            Assert.Equal(0x29B1, new Crc16(InitialCrcValue.NonZero1).ComputeChecksum(CheckInput));
        }

        /// <summary>
        /// Writes ident, route code, device id and command id, 12 bytes in all, then rewinds so the
        /// processor reads from the start; DailyReport moves back to the end before appending.
        /// </summary>
        private static BinaryMessageStream Header(string ident, short routeCode, uint deviceId, short commandId)
        {
            var stream = new BinaryMessageStream { Endian = BinaryMessageStream.EndianId.Little };
            stream.Write(Encoding.ASCII.GetBytes(ident), 0, 4);
            stream.WriteShort(routeCode);
            stream.WriteUnsignedInt(deviceId);
            stream.WriteShort(commandId);
            stream.Rewind();
            return stream;
        }

        [Fact]
        public void ProcessorHandsAnUnknownCommandOnAsUnrecognised()
        {
            // 0x123 is not a command the processor decodes, so it returns BinaryUnrecognised
            // carrying an error, while the processor itself reports none.
            using (var stream = Header("CSS+", 1, 42, 0x123))
            {
                var processor = new BinaryCommandProcessor(stream);

                IncomingBinaryCommand command = processor.Process();

                Assert.IsType<BinaryUnrecognised>(command);
                Assert.False(processor.HasErrors);
                Assert.Equal(42, command.Header.DeviceId);
                Assert.Contains(command.Errors, e => e.Message.Contains("0x123"));
                // The content is the hex of the 12 header bytes in little-endian order, e.g.
                // device id 42 as 2A000000 and command 0x123 as 2301.
                Assert.Equal("4353532B01002A0000002301", command.ContentToString());
            }
        }

        [Fact]
        public void ProcessorRejectsAShortHeaderOrATextIdent()
        {
            using (var stream = new BinaryMessageStream())
            {
                // One byte short of a header makes the read fail; the IOException is kept on the
                // error rather than thrown.
                stream.Write(new byte[IncomingMessageHeader.SIZE - 1], 0, IncomingMessageHeader.SIZE - 1);
                var processor = new BinaryCommandProcessor(stream);

                Assert.IsType<BinaryUnrecognised>(processor.Process());
                Assert.IsType<IOException>(Assert.Single(processor.Errors, e => e.Message == "Failed to read header.").Exception);
            }

            // The ident differs from the accepted one only in its last byte, which is enough for
            // it to be refused; the error shows the four ident bytes as hex.
            using (var stream = Header("CSS,", 1, 42, 0x400))
            {
                var processor = new BinaryCommandProcessor(stream);

                Assert.IsType<BinaryUnrecognised>(processor.Process());
                Assert.Contains(processor.Errors, e => e.Message == "Unrecognised Ident=0x4353532C");
            }
        }

        // A daily report at one sample an hour: an I2C channel with min/max (scaler 10) and a
        // digital output (scaler 1), 54 bits an hour packed into 7 bytes plus the hour's CRC-8.
        private static readonly DateTime ReportStart = new DateTime(2024, 1, 1);
        /// <summary>
        /// Offset of the first hourly block: the 12-byte message header, the 28-byte daily header
        /// (24 bytes of fields, 3 more bytes and its CRC), and two 5-byte channel descriptors,
        /// giving 50.
        /// </summary>
        private const int HourlyData = 12 + 24 + 3 + 1 + 2 * 5;

        private static BinaryMessageStream DailyReport(int hours, Action<BinaryMessageStream> tamper = null)
        {
            BinaryMessageStream stream = Header("CSS+", 1, 42, 0x400);
            stream.Position = stream.Length;
            stream.Write(Encoding.ASCII.GetBytes("DAY:"), 0, 4);
            stream.WriteUnsignedShort(1);
            stream.WriteUnsignedShort(0);
            // Start time in Unix seconds, which the decoding test expects back as ReportStart.
            stream.WriteUnsignedInt(1704067200);
            stream.WriteUnsignedShort(60);
            stream.WriteUnsignedShort(3600);
            stream.WriteFloat(51.5f);
            stream.WriteFloat(-0.125f);
            stream.Write(new byte[] { 0x10, 0x00, 0x10 }, 0, 3);
            // The daily header CRC covers the bytes written so far; this byte, 27 bytes into the
            // daily header, is the one the bad-header test flips.
            stream.WriteByte(stream.CalculateHeaderCrc());
            // Two channel descriptors, each three bytes followed by a scaler. The decoding test
            // expects the first as an I2C channel with min/max and scaler 10, and the second as
            // digital output number 9 with scaler 1.
            stream.Write(new byte[] { 1, 3, 0x80 }, 0, 3);
            stream.WriteUnsignedShort(10);
            stream.Write(new byte[] { 9, 0, 0 }, 0, 3);
            stream.WriteUnsignedShort(1);

            for (int hour = 0; hour < hours; hour++)
            {
                // Each hour packs min, max and average as 12-bit values, then two bits, the 16-bit
                // output value 7 and two more bits, 56 bits in all. The average grows by one per
                // hour, which with scaler 10 the asserts see as 0.1 per hour, e.g. 15.6 at hour 6
                // and 17.3 at hour 23.
                string bits = string.Concat(new[] { 2148, 2298, 2198 + hour }.Select(v => Convert.ToString(v, 2).PadLeft(12, '0')))
                              + "10" + Convert.ToString(7, 2).PadLeft(16, '0') + "00";
                // The bit string is cut into seven bytes, most significant bit first, and each
                // block is followed by its own CRC-8, making each hour 8 bytes.
                byte[] block = Enumerable.Range(0, 7).Select(i => Convert.ToByte(bits.Substring(i * 8, 8), 2)).ToArray();
                stream.Write(block, 0, block.Length);
                stream.WriteByte(new Crc8(CRC8_POLY.CRC8_CCITT).Checksum(block));
            }

            // The footer starts with the external supply value the test expects back as 3600; the
            // zeros fill the rest of the footer, and its last two bytes are then overwritten by
            // the message CRC.
            stream.WriteUnsignedShort(3600);
            stream.Write(new byte[BinaryMessageFooter.SIZE - 2], 0, BinaryMessageFooter.SIZE - 2);
            // Tampering before the CRC is computed keeps the message CRC valid, so only the inner
            // check covering the changed byte can fail.
            tamper?.Invoke(stream);
            ushort crc = stream.CalculateCrc();
            stream.Position = stream.Length - 2;
            stream.WriteUnsignedShort(crc);
            return stream;
        }

        private static BinaryReport ProcessReport(BinaryMessageStream stream, List<string> warnings = null)
        {
            var processor = new BinaryCommandProcessor(stream);
            // With no list the warnings are dropped, because the handler adds only when the list
            // is not null.
            processor.Warning += (sender, args) => warnings?.Add(args.Message);
            // Process must return a BinaryReport; any other type fails the test here.
            return Assert.IsType<BinaryReport>(processor.Process());
        }

        [Fact]
        public void DailyReportDecodesHeaderChannelsHourlyReadingsAndFooter()
        {
            BinaryReport report = ProcessReport(DailyReport(24));

            // The errors are formatted into the failure message so that a decoding fault shows its
            // cause.
            Assert.False(report.HasErrors, report.Errors.Format());
            Assert.Equal(ReportStart, report.DailyHeader.Timestamp);
            Assert.Equal(51.5f, report.DailyHeader.Latitude);
            Assert.Equal(2, report.DeviceChannels.Count);
            BinaryMessageChannel i2c = report.DeviceChannels[0], output = report.DeviceChannels[1];
            Assert.Equal(ChannelType.I2C, i2c.Type);
            Assert.True(i2c.MinMaxEnabled);
            Assert.Equal(ChannelType.DigitalOutput, output.Type);
            Assert.Equal(9, output.Number);
            Assert.Equal(24, i2c.Readings.Count);
            BinaryMessageReading last = i2c.Readings[23];
            Assert.Equal(ReportStart.AddHours(23), last.Timestamp);
            // Hour 23 decodes to min 10, max 25 and average 17.3, and its status is expected to be
            // ValidAlarmHigh.
            Assert.Equal(new[] { 10f, 25f, 17.3f, }, new[] { last.Min, last.Max, last.Avg });
            Assert.Equal(ReadingStatusCode.ValidAlarmHigh, last.Status);
            Assert.All(output.Readings, r => Assert.Equal(7f, r.Avg));
            Assert.Equal(3600, report.Footer.ExternalSupply);
        }

        [Fact]
        public void DailyReportMarksAnHourWithABadCrcAndReadsTheRest()
        {
            var warnings = new List<string>();
            // Hour blocks are 8 bytes, so this flips the CRC byte of hour 5 (offset 50 + 40 + 7 =
            // 97) and leaves its data intact.
            BinaryReport report = ProcessReport(DailyReport(24, s => s.GetBuffer()[HourlyData + 8 * 5 + 7] ^= 0xFF), warnings);

            Assert.False(report.HasErrors, report.Errors.Format());
            Assert.Equal(new[] { "Hourly data CRC is invalid. DeviceId=42, ReportTime=2024-01-01 00:00, Hour=05" }, warnings);
            List<BinaryMessageReading> readings = report.DeviceChannels[0].Readings;
            Assert.Equal(24, readings.Count);
            // The bad hour still yields a reading at its own timestamp, marked InvalidCrc, and the
            // next hour decodes normally, so a bad hour neither shifts nor stops the rest.
            Assert.Equal(ReadingStatusCode.InvalidCrc, readings[5].Status);
            Assert.Equal(ReportStart.AddHours(5), readings[5].Timestamp);
            Assert.Equal(15.6f, readings[6].Avg);
        }

        [Fact]
        public void DailyReportRejectsACorruptOrShortMessage()
        {
            BinaryMessageStream corrupt = DailyReport(24);
            // Byte 60 falls inside hour 1's block; flipping it after the CRC was written makes the
            // whole message fail its CRC.
            corrupt.GetBuffer()[60] ^= 0x01;
            Assert.Equal(new[] { "Message CRC does not match; message is corrupt" }, ProcessReport(corrupt).Errors.Select(e => e.Message));

            // One hour fewer leaves the message 8 bytes short of what is required, one 7-byte
            // block and its CRC.
            Assert.Equal(new[] { "Message does not contain enough data. Required=192, Available=184" },
                         ProcessReport(DailyReport(23)).Errors.Select(e => e.Message));

            // Flipping the daily header CRC byte before the message CRC is written isolates the
            // header check.
            BinaryMessageStream badHeader = DailyReport(24, s => s.GetBuffer()[IncomingMessageHeader.SIZE + 27] ^= 0xFF);
            Assert.Equal(new[] { "Message Header CRC does not match; message is corrupt" }, ProcessReport(badHeader).Errors.Select(e => e.Message));
        }

        [Fact]
        public void TextCommandFindsEachSupportedTokenOnceAndCutsAnOpenQuoteAtTheNextToken()
        {
            // The supported tokens list C twice, yet only three parameters result. B opens a quote
            // that is never closed, so its value ends where the next token, C, begins.
            var command = new IncomingTextCommand(0, "CSS,01,42,1A,B=\"xy,C=5,A={1,2}", new List<string> { "A", "C", "B", "C" });

            command.Process();

            Assert.False(command.HasErrors);
            // The command id field "1A" is read as hex.
            Assert.Equal(0x1A, command.Header.CommandId);
            Assert.Equal(3, command.Parameters.Count);
            Assert.Equal("xy", command.Parameters["B"].Value);
            Assert.Equal("5", command.Parameters["C"].Value);
            // The braces group A's values, so the comma inside them does not start a new token,
            // and Split gives the two items.
            Assert.Equal(new[] { "1", "2" }, command.Parameters["A"].Split());
        }
    }
}
