using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedCoreCommandMap : ClassMap<ReceivedCoreCommand>
    {
        /// <summary>
        /// Matches the entity class name, with no schema prefix.
        /// </summary>
        public const string TABLE_NAME = "ReceivedCoreCommand";
    }
}
