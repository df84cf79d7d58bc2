using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReadingMap : ClassMap<Reading>
    {
        /// <summary>
        /// The table name matches the Reading entity, as in the other maps.
        /// </summary>
        public const string TABLE_NAME = "Reading";
    }
}
