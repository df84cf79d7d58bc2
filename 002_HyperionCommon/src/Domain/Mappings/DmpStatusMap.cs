using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusMap : ClassMap<DmpStatus>
    {
        /// <summary>
        /// Separate from DmpStatusValue and DmpStatusValueChange, each with its own table.
        /// </summary>
        public const string TABLE_NAME = "DmpStatus";
    }
}
