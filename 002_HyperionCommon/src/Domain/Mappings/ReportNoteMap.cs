/*
 * Maps report notes through NoteBaseMap under this table name, adding only the reference to the
 * owning report.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReportNoteMap : NoteBaseMap<ReportNote>
    {
        public const string TABLE_NAME = "ReportNote";

        public ReportNoteMap()
            : base(TABLE_NAME)
        {
            References(x => x.Report);
        }
    }
}
