using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReceivedMessageArchiveMap : ClassMap<ReceivedMessageArchive>
    {
        /// <summary>
        /// Separate table from ReceivedMessage, with its own map and constant.
        /// </summary>
        public const string TABLE_NAME = "ReceivedMessageArchive";
    }
}
