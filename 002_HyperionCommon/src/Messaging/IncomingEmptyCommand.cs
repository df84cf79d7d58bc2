/*
 * Incoming command with no payload: ContentToString returns an empty string and Process performs
 * no action.
 */
namespace Hyperion.Common.Messaging
{
    public class IncomingEmptyCommand : IncomingCommandBase
    {
        public IncomingEmptyCommand() : base()
        {
        }

        public override string ContentToString()
        {
            return "";
        }

        public override void Process()
        {
            // do nothing
        }
    }
}
