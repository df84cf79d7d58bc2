using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReportMap : ClassMap<Report>
    {
        /// <summary>
        /// Matches the Report entity name; ReportNote has a separate table.
        /// </summary>
        public const string TABLE_NAME = "Report";
    }
}
