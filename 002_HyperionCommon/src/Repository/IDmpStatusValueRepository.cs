namespace Hyperion.Common.Repository
{
    using System.Collections.Generic;
    using Hyperion.Common.Domain.Entity;


    /// <summary>
    /// Repository providing access into the database for the
    /// DmpStatusValue entity.
    /// </summary>
    public interface IDmpStatusValueRepository : IRepository<DmpStatusValue>, IReadOnlyRepository<DmpStatusValue>
    {
        /// <summary>
        /// Return the DmpStatusValue which matches the specified DmpStatus (which is a parent)
        /// for the case where there is only 1 value. 
        /// </summary>
        /// <param name="dmpStatus">DmpStatus containing parameter</param>
        /// <returns>Value associated with the specified DmpStatus</returns>
        DmpStatusValue GetValue(DmpStatus dmpStatus);

        /// <summary>
        /// Return the list of DmpStatusValues which match
        /// the specified DmpStatus (which is a parent)
        /// for cases where there are multiple values.
        /// </summary>
        /// <param name="dmpStatus">DmpStatus containing parameter</param>
        /// <returns>Status values associated with the specified DmpStatus</returns>
        IList<DmpStatusValue> GetValueArray(DmpStatus dmpStatus);

        /// <summary>
        /// Return a list of the Command ids which have modifications,
        /// up to count 'maxCommands'
        /// </summary>
        /// <param name="dmp">Parent</param>
        /// <param name="maxCommands">Maximum count to return</param>
        /// <returns>Set of modified command Ids</returns>
        IList<int> GetModifiedCommandIds(Dmp dmp, int maxCommands);

        /// <summary>
        /// Return a list of the sent commands whose responses are
        /// overdue by the specified number of hours.
        /// </summary>
        /// <param name="hours">Hours</param>
        /// <returns>Set of overdue command responses</returns>
        IList<DmpStatusValue> GetOverdueCommandResponses(int hours);
    }
}
