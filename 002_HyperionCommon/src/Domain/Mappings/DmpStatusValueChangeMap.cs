using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusValueChangeMap : ClassMap<DmpStatusValueChange>
    {
        /// <summary>
        /// Public constant so other code can use the table name without a literal.
        /// </summary>
        public const string TABLE_NAME = "DmpStatusValueChange";
    }
}
