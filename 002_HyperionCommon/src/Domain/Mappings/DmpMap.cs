using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpMap : ClassMap<Dmp>
    {
        /// <summary>
        /// Bare table name with no schema prefix, like the other maps.
        /// </summary>
        public const string TABLE_NAME = "Dmp";
    }
}
