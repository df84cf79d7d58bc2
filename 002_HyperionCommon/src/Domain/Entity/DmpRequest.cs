/*
 * Entity that pairs a Dmp with a Command and its request parameters. The parameterless constructor
 * assigns a new random Guid and an empty Parameters list. The two-argument constructor chains to
 * it, so those are set before Dmp and Command.
 */
using System;
using System.Collections.Generic;

namespace Hyperion.Common.Domain.Entity
{
    public class DmpRequest : EntityBase<Guid>
    {
        public virtual Dmp Dmp { get; set; }
        public virtual Command Command { get; set; }
        public virtual IList<DmpRequestParameter> Parameters { get; set; }

        public DmpRequest()
        {
            Id = Guid.NewGuid();
            Parameters = new List<DmpRequestParameter>();
        }

        public DmpRequest(Dmp dmp, Command command)
            : this()
        {
            Dmp = dmp;
            Command = command;
        }

        protected override void Validate()
        {
        }

        public override string ToString()
        {
            // Dmp and Command are dereferenced, so both must be set before ToString is called.
            return string.Format("Id={0},Dmp={1},Command={2}", Id, Dmp.Id, Command.Id);
        }
    }
}
