using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class RoleMap : ClassMap<Role>
    {
        /// <summary>
        /// The table name equals the entity name, singular like most of these maps.
        /// </summary>
        public const string TABLE_NAME = "Role";

        public RoleMap()
        {
            Table(TABLE_NAME);
            // The ids double as the role names the membership provider uses.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name);
        }
    }
}
