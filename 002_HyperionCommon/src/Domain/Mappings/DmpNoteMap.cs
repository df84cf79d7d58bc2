/*
 * Maps dmp notes through NoteBaseMap under this table name, adding only the reference to the
 * owning dmp.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpNoteMap : NoteBaseMap<DmpNote>
    {
        public const string TABLE_NAME = "DmpNote";

        public DmpNoteMap()
            : base(TABLE_NAME)
        {
            References(x => x.Dmp);
        }
    }
}
