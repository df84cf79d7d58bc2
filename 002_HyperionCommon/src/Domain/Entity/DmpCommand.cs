using System;
using System.Collections.Generic;
using System.Linq;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Entity
{
    /// <summary>
    /// Defines the DmpCommand entity
    /// </summary>
    public class DmpCommand : EntityBase<DmpCommandId>
    {
        /// <summary>
        /// Gets/sets the command status
        /// </summary>
        public virtual CommandStatusId CommandStatus { get; set; }

        /// <summary>
        /// Gets/sets the request flag - true denotes a "request" 
        /// command being sent
        /// </summary>
        public virtual Boolean Request { get; set; }

        /// <summary>
        /// Gets/sets the DmpStatus - as per the firmware spec, this
        /// command must send all of the data for that measurement point.
        /// However, to send a "default" command to be processed, you
        /// need not provide any info through this collection.
        /// </summary>
        public virtual ICollection<DmpStatus> DmpStatus { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DmpCommand()
        {
            // The key object is created first so the two-argument constructor can fill in Dmp and
            // Command.
            Id = new DmpCommandId();
            // A new command starts with status OK, no request flag and no DmpStatus entries, which
            // is the default command described above.
            CommandStatus = CommandStatusId.OK;
            Request = false;
            DmpStatus = new List<DmpStatus>();
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public DmpCommand(Dmp dmp, Command command) : this()
        {
            // this() has already run, so Id exists here.
            Id.Dmp = dmp;
            Id.Command = command;
        }

        /// <summary>
        /// Validate the rules associated with the class
        /// </summary>
        protected override void Validate()
        {
        }

        /// <summary>
        /// Override the string implementation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Throws NullReferenceException while Dmp or Command in the key is unset.
            return String.Format("DmpId={0},CommandId={1}", Id.Dmp.Id, Id.Command.Id);
        }

        /// <summary>
        /// Determines if any DmpStatus value is still
        /// ExchangeStatusId.ChangePending
        /// </summary>
        /// <returns>true if the command still has values to process; otherwise false</returns>
        public virtual Boolean StillHasValuesToProcess()
        {
            // DmpStatus must not be null here; a null Values list is skipped. Returns true at the
            // first status holding a ChangePending value.
            foreach (var dmpStatus in DmpStatus)
            {
                if (dmpStatus.Values != null)
                {
                    Int32 count = dmpStatus.Values.Count(x => x.Status == ExchangeStatusId.ChangePending);
                    if (count > 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the ExchangeStatus on all DmpStatus
        /// </summary>
        /// <param name="status"></param>
        public virtual void SetValuesExchangeStatus(ExchangeStatusId status)
        {
            // A null DmpStatus is treated as nothing to update.
            if (DmpStatus == null)
                return;

            foreach (var dmpStatus in DmpStatus)
            {
                if (dmpStatus.Values != null)
                {
                    foreach (var value in dmpStatus.Values)
                    {
                        // Every value is overwritten whatever its current status.
                        value.Status = status;
                    }
                }
            }
        }
    }
}
