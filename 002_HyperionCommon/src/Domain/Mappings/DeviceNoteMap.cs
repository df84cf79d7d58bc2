/*
 * Maps device notes through NoteBaseMap under this table name, adding only the reference to the
 * owning device.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DeviceNoteMap : NoteBaseMap<DeviceNote>
    {
        public const string TABLE_NAME = "DeviceNote";

        public DeviceNoteMap()
            : base(TABLE_NAME)
        {
            References(x => x.Device);
        }
    }
}
