using System.Collections.Generic;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Repository
{
    /// <summary>
    /// The command parameters of one command that the device supports.
    /// </summary>
    public class SupportedParameterCollection : List<CommandParameter>
    {
        public SupportedParameterCollection(IEnumerable<CommandParameter> parameters)
            : base(parameters)
        {
        }
    }
}
