namespace Hyperion.Common.Repository
{
    using System;
    using System.Collections.Generic;
    using Hyperion.Common.Core;
    using Hyperion.Common.Domain.Entity;
    using Hyperion.Common.Messaging;


    /// <summary>
    /// Repository providing access into the database for the
    /// Dmp Status entity.
    /// </summary>
    public interface IDmpStatusRepository : IRepository<DmpStatus>, IReadOnlyRepository<DmpStatus>
    {
        /// <summary>
        /// Returns a collection of DmpStatus records
        /// which are used to control command processing.
        /// </summary>
        /// <param name="dmpId">Id of Dmp</param>
        /// <param name="commandId">Id of command</param>
        /// <returns>Collection of DmpStatus records</returns>
        IList<DmpStatus> GetDmpStatusForCommandProcessing(Guid dmpId, int commandId);

        /// <summary>
        /// Get all dmp status items for the specified dmp
        /// </summary>
        /// <param name="dmpId">Id of dmp</param>
        /// <returns>Collection of dmp status items</returns>
        IList<DmpStatus> GetDmpStatus(Guid dmpId);

        /// <summary>
        /// Get a collection of outgoing commands from Dmpstatus
        /// for the specified dmp.
        /// </summary>
        /// <param name="dmp">Dmp whose commands are required.</param>
        /// <returns>Collection of OutgoingTextCommands</returns>
        IList<OutgoingTextCommand> GetOutgoingCommands(Dmp dmp);

        /// <summary>
        /// Set the exchange status on the specified dmp status items
        /// </summary>
        /// <param name="status">Exchange status to set</param>
        /// <param name="statusValues">Values to update.</param>
        void SetDmpStatusExchangeStatus(ExchangeStatusId status, params DmpStatus[] statusValues);

        /// <summary>
        /// Return the status for a given command.
        /// </summary>
        /// <param name="dmp">Dmp</param>
        /// <param name="command">Command</param>
        /// <returns>Status items for the specified command</returns>
        IList<DmpStatus> GetOutgoingCommandStatus(Dmp dmp, Command command);

        /// <summary>
        /// Delete all status items associated with a given dmp.
        /// </summary>
        /// <param name="dmp">Dmp</param>
        void DeleteExistingStatusItems(Dmp dmp);

        /// <summary>
        /// Return a list of the Command ids which have modifications.
        /// At most, maxCommands will be returned.
        /// </summary>
        /// <param name="dmp">Dmp to search</param>
        /// <param name="maxCommands">Maximum number of ids returned</param>
        /// <returns>Collection of command ids</returns>
        IList<int> GetModifiedCommandIds(Dmp dmp, int maxCommands);

        /// <summary>
        /// Return a status structure which includes all
        /// values for the specified parameter.
        /// </summary>
        /// <param name="dmpCommand">DmpCommand containing parameter</param>
        /// <param name="parameter">Parameter being searched for</param>
        /// <returns>DmpStatus</returns>
        DmpStatus GetStatusAndAllValues(DmpCommand dmpCommand, Parameter parameter);

        /// <summary>
        /// Return a status structure with the values of the specified
        /// parameter in the given range of elements.
        /// </summary>
        /// <param name="dmpCommand">Parent container for parameter</param>
        /// <param name="parameter">Parameter being searched for</param>
        /// <param name="firstOffset">First offset to search</param>
        /// <param name="elementCount">Number of elements to return</param>
        /// <returns>Status structure</returns>
        DmpStatus GetStatusAndUsedValues(DmpCommand dmpCommand, Parameter parameter, int firstOffset, int elementCount);
    }
}
