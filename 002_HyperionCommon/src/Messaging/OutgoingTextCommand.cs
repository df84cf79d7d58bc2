using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Messaging
{
    /// <summary>
    /// A text command waiting to go to a Dmp's device: the command and its ",TOKEN=value"
    /// parameter text, as DmpStatus.CreateParameterText builds it.
    /// </summary>
    public class OutgoingTextCommand
    {
        public Dmp Dmp { get; set; }

        public Command Command { get; set; }

        public string ParameterText { get; set; }

        public OutgoingTextCommand(Dmp dmp, Command command, string parameterText)
        {
            Dmp = dmp;
            Command = command;
            ParameterText = parameterText;
        }
    }
}
