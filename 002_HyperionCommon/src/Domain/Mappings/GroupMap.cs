/*
 * Maps a group of device measurement points to the Groups table, with an assigned id and a name
 * and description capped at the entity's limits.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class GroupMap : ClassMap<Group>
    {
        public const string TABLE_NAME = "Groups";

        /// <summary>
        /// The link table between groups and their device measurement points.
        /// </summary>
        public const string MEMBER_TABLE_NAME = "DmpGroup";

        public GroupMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name).Length(Group.NAME_MAX_LENGTH);
            Map(x => x.Description).Length(Group.DESCRIPTION_MAX_LENGTH);
            // Inverse, so the rows in DmpGroup are written from DmpMap's Groups collection; adding
            // a dmp only to this collection saves no membership.
            HasManyToMany(x => x.DeviceMeasurementPoints).Table(MEMBER_TABLE_NAME).AsSet().Inverse();
        }
    }
}
