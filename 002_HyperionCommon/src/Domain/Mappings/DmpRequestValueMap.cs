using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpRequestValueMap : ClassMap<DmpRequestValue>
    {
        /// <summary>
        /// Named after the entity, like every table constant except Groups.
        /// </summary>
        public const string TABLE_NAME = "DmpRequestValue";
    }
}
