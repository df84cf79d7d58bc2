using Hyperion.Common.Core;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// A request type is an incoming communication that requires a response.
    /// A request can be made via any medium.
    /// </summary>
    public class IncomingRequestContent
    {
        /// <summary>
        /// Gets the content of the communication.
        /// </summary>
        public string Content { get; protected set; }

        /// <summary>
        /// Gets the CommandId associated with the communication.
        /// </summary>
        public int CommandId { get; protected set; }

        /// <summary>
        /// Initialises a new instance of the IncomingRequestContent class
        /// with the specified content.
        /// </summary>
        /// <param name="content">The content of the communication.</param>
        public IncomingRequestContent(string content)
        {
            Content = content;

            // Only text messages yield a command id. Anything else keeps CommandId 0, which
            // IsValid rejects.
            if (IncomingCommandBase.IsTextMessage(content))
            {
                CommandId = IncomingTextCommand.GetCommandId(content);
            }
            else
            {
                CommandId = 0;
            }
        }

        /// <summary>
        /// False when Content is null or empty, or when no command id was found (CommandId 0).
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Check the command Id isn't 0
                return (!string.IsNullOrEmpty(Content) && (CommandId != 0));
            }
        }
    }
}
