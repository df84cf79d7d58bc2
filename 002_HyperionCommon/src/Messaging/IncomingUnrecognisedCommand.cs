namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// Content that is neither a text ("CSS,") nor a binary ("CSS+") command. ContentToString
    /// returns "" and Process has no effect.
    /// </summary>
    public class IncomingUnrecognisedCommand : IncomingCommandBase
    {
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
