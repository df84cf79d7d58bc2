using Hyperion.Common.Core;
using Hyperion.Common.Core.IO;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// A binary message whose header could not be read or whose command id has no parser. It keeps
    /// the raw stream so the message can be stored as received.
    /// </summary>
    public class BinaryUnrecognised : IncomingBinaryCommand
    {
        public BinaryUnrecognised(BinaryMessageStream stream) : base(stream)
        {
        }

        public BinaryUnrecognised(IncomingMessageHeader header, BinaryMessageStream stream) : base(header, stream)
        {
        }

        public override string ContentToString()
        {
            return Conversion.BinaryDataToAscii(_stream);
        }

        /// <summary>
        /// Records that no parser handles the command.
        /// </summary>
        public override void Process()
        {
            Errors.Add(string.Format("Unrecognised command ID=0x{0:X}", Header.CommandId));
        }
    }
}
