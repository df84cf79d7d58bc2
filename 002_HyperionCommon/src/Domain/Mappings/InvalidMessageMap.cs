using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// Invalid Message Store
    /// </summary>
    internal class InvalidMessageMap : ClassMap<InvalidMessage>
    {
        /// <summary>
        /// The map class is internal, so this public constant is reachable only within its
        /// assembly.
        /// </summary>
        public const string TABLE_NAME = "InvalidMessage";
    }
}
