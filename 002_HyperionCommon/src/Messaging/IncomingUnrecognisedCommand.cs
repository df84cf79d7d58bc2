namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// Content that is neither a text ("CSS,") nor a binary ("CSS+") command. ContentToString
    /// returns the content as received and Process has no effect.
    /// </summary>
    public class IncomingUnrecognisedCommand : IncomingCommandBase
    {
        private readonly string _content;

        public IncomingUnrecognisedCommand(string content) : base()
        {
            _content = content ?? "";
        }

        public override string ContentToString()
        {
            return _content;
        }

        public override void Process()
        {
            // do nothing
        }
    }
}
