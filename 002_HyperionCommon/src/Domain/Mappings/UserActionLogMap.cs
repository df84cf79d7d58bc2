using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class UserActionLogMap : ClassMap<UserActionLog>
    {
        /// <summary>
        /// Matches the entity name; SystemEventLog has its own separate table.
        /// </summary>
        public const string TABLE_NAME = "UserActionLog";
    }
}
