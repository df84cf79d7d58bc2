namespace Hyperion.Common.Communications
{
    /// <summary>
    /// A communications sender that delivers messages by e-mail.
    /// </summary>
    public interface IEmailCommunicationsSender : ICommunicationsSender
    {
    }
}
