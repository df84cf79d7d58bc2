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
    }
}
