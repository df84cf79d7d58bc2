using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReportNoteMap : ClassMap<ReportNote>
    {
        /// <summary>
        /// Compiled into callers as a literal; they need rebuilding after a change.
        /// </summary>
        public const string TABLE_NAME = "ReportNote";
    }
}
