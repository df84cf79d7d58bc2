using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class GroupMap : ClassMap<Group>
    {
        /// <summary>
        /// Plural unlike the entity. GROUP is a reserved word in SQL, so a table of that name would
        /// need quoting.
        /// </summary>
        public const string TABLE_NAME = "Groups";
    }
}
