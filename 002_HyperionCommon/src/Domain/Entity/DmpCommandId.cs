namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Composite key of DmpCommand; two keys are equal when both their Dmp Id and Command Id match.
    /// </summary>
    public class DmpCommandId
    {
        /// <summary>
        /// Gets/sets the Dmp
        /// </summary>
        public Dmp Dmp { get; set; }

        /// <summary>
        /// Gets/sets the Command
        /// </summary>
        public Command Command { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DmpCommandId()
        {
            // A key built this way has no parts, and Equals and GetHashCode throw until both are
            // set.
            Dmp = null;
            Command = null;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="dmp"></param>
        /// <param name="command"></param>
        public DmpCommandId(Dmp dmp, Command command)
        {
            Dmp = dmp;
            Command = command;
        }

        /// <summary>
        /// Override the Equals method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            DmpCommandId dmpCommandId = obj as DmpCommandId;
            if (dmpCommandId == null)
                return false;

            // Compares Ids, not object references, so separately loaded Dmp and Command instances
            // still match.
            return (Dmp.Id == dmpCommandId.Dmp.Id && Command.Id == dmpCommandId.Command.Id);
        }

        /// <summary>
        /// Override the GetHashCode method
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Dmp.GetHashCode() ^ Command.GetHashCode();
        }
    }
}
