/*
 * Maps a schema history entry with a native-generated id, a version and username capped at this
 * map's own limits, and the Imported and Extended values.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class SchemaHistoryMap : ClassMap<SchemaHistory>
    {
        public const string TABLE_NAME = "SchemaHistory";

        // Used in the database mapping
        public const int VERSION_MAX_LENGTH = 128;
        
        // Used in the database mapping
        public const int USERNAME_MAX_LENGTH = 256;

        public SchemaHistoryMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Version).Length(VERSION_MAX_LENGTH);
            // Uses this map's limit of 256, while UserActionLogMap and the change maps use
            // Constants.USERNAME_MAX_LENGTH.
            Map(x => x.Username).Length(USERNAME_MAX_LENGTH);
            Map(x => x.Imported);
            Map(x => x.Extended);
        }
    }
}
