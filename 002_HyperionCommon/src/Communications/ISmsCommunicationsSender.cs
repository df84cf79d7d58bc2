namespace Hyperion.Common.Communications
{
    /// <summary>
    /// A communications sender that delivers messages by SMS.
    /// </summary>
    public interface ISmsCommunicationsSender : ICommunicationsSender
    {
    }
}
