namespace Hyperion.Common.Repository
{
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// MessageRecipient entity
    /// </summary>
    public interface IMessageRecipientRepository : IRepository<MessageRecipient>, IReadOnlyRepository<MessageRecipient>
    {
        /// <summary>
        /// Adds a recipient on the given comms link; unlike the other Add methods, no id is
        /// returned.
        /// </summary>
        void Add(CommsType commsType, string name, string address, bool receiveAllAlerts);
    }
}
