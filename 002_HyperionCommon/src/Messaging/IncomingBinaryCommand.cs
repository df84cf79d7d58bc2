using System.Linq;
using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// IncomingBinaryCommand describes a message containing a Device command.
    /// A Device command can be user initiated and can contain parameters for changing
    /// Device settings, modifying Device calculated properties, and changing sensor
    /// calibration information. 
    /// </summary>
    public abstract class IncomingBinaryCommand : IncomingCommandBase
    {
        /// <summary>
        /// The binary stream containing the incoming message.
        /// </summary>
        protected BinaryMessageStream _stream;

        /// <summary>
        /// Initialises a new instance of the IncomingBinaryCommand class.
        /// </summary>
        /// <param name="stream">BinaryMessageStream object.</param>
        public IncomingBinaryCommand(BinaryMessageStream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Initialises a new instance of the IncomingBinaryCommand class.
        /// </summary>
        /// <param name="header">Header of the incoming message.</param>
        /// <param name="stream">BinaryMessageStream object.</param>
        public IncomingBinaryCommand(IncomingMessageHeader header, BinaryMessageStream stream)
        {
            // _header is declared in IncomingCommandBase.
            _header = header;
            _stream = stream;
        }

        /// <summary>
        /// Validates the checksum value of the incoming binary command with 
        /// the checksum computed from the stream.
        /// </summary>
        /// <returns>True if the checksums match.</returns>
        public bool ValidateCrc()
        {
            // The caller's read position is saved so fetching the trailing CRC does not disturb
            // it.
            long position = _stream.Position;
            
            // Read last two bytes of steam.
            _stream.Position = _stream.Length - 2;
            // The last two bytes of the stream hold the CRC, so the stream must be at least two
            // bytes long.
            ushort readCrc = _stream.ReadUnsignedShort();
            // The saved position is put back before computing the CRC, so the caller's position is
            // as it was before the trailing bytes were read.
            _stream.Position = position;

            // Calculate the CRC manually.
            ushort calculatedCrc = _stream.CalculateCrc();

            return (readCrc == calculatedCrc);
        }
    }
}
