using System.Collections.Generic;
using System.IO;
using System.Text;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;
using Hyperion.Common.Messaging;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class MessagingTests
    {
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
        public void MessageHeaderIsReadFieldByFieldFromTheStream()
        {
            using (var stream = Header("CSS+", 0x12, 123456, 0x400))
            {
                stream.Position = stream.Length;
                stream.WriteByte(0xAA);
                stream.Rewind();

                IncomingMessageHeader header = Memory.MemCopy<IncomingMessageHeader>(stream);

                Assert.Equal(12, IncomingMessageHeader.SIZE);
                Assert.Equal(IncomingMessageHeader.SIZE, stream.Position);
                Assert.Equal("CSS+", header.Ident);
                Assert.Equal(0x12, header.RouteCode);
                Assert.Equal(123456, header.DeviceId);
                Assert.Equal(0x400, header.CommandId);
            }
        }

        [Fact]
        public void MemCopyRefusesAStreamShorterThanTheStructure()
        {
            using (var stream = new BinaryMessageStream())
            {
                stream.Write(new byte[IncomingMessageHeader.SIZE - 1], 0, IncomingMessageHeader.SIZE - 1);
                stream.Rewind();

                Assert.Throws<IOException>(() => Memory.MemCopy<IncomingMessageHeader>(stream));
            }
        }

        [Fact]
        public void ProcessorHandsAnUnknownCommandOnAsUnrecognised()
        {
            using (var stream = Header("CSS+", 1, 42, 0x123))
            {
                var processor = new BinaryCommandProcessor(stream);

                IncomingBinaryCommand command = processor.Process();

                Assert.IsType<BinaryUnrecognised>(command);
                Assert.False(processor.HasErrors);
                Assert.Equal(42, command.Header.DeviceId);
                Assert.Contains(command.Errors, e => e.Message.Contains("0x123"));
                Assert.Equal("4353532B01002A0000002301", command.ContentToString());
            }
        }

        [Fact]
        public void ProcessorRejectsATextIdent()
        {
            using (var stream = Header("CSS,", 1, 42, 0x400))
            {
                var processor = new BinaryCommandProcessor(stream);

                Assert.IsType<BinaryUnrecognised>(processor.Process());
                Assert.Contains(processor.Errors, e => e.Message == "Unrecognised Ident=0x4353532C");
            }
        }

        [Fact]
        public void TextCommandFindsEachSupportedTokenOnceAndCutsAnOpenQuoteAtTheNextToken()
        {
            var command = new IncomingTextCommand(0, "CSS,01,42,1A,B=\"xy,C=5,A={1,2}", new List<string> { "A", "C", "B", "C" });

            command.Process();

            Assert.False(command.HasErrors);
            Assert.Equal(0x1A, command.Header.CommandId);
            Assert.Equal(3, command.Parameters.Count);
            Assert.Equal("xy", command.Parameters["B"].Value);
            Assert.Equal("5", command.Parameters["C"].Value);
            Assert.Equal(new[] { "1", "2" }, command.Parameters["A"].Split());
        }
    }
}
