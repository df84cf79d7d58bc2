namespace Hyperion.Common.Repository
{
    using System;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// Received Core Command entity.
    /// </summary>
    public interface IReceivedCoreCommandRepository : IRepository<ReceivedCoreCommand>, IReadOnlyRepository<ReceivedCoreCommand>
    {
        /// <summary>
        /// Construct a new received core command and add it to the database.
        /// </summary>
        /// <param name="receivedFrom">Who the message was received from</param>
        /// <param name="receivedAt">Received at on</param>
        /// <param name="content">Content</param>
        /// <param name="information">Additional information</param>
        void AddCoreCommand(string receivedFrom, DateTime receivedAt, string content, string information);
    }
}
