/*
 * Maps reading notes through NoteBaseMap under this table name, adding only the reference to the
 * owning reading.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReadingNoteMap : NoteBaseMap<ReadingNote>
    {
        public const string TABLE_NAME = "ReadingNote";

        public ReadingNoteMap()
            : base(TABLE_NAME)
        {
            References(x => x.Reading);
        }
    }
}
