using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusValueMap : ClassMap<DmpStatusValue>
    {
        /// <summary>
        /// Matches the DmpStatusValue entity name exactly, including case.
        /// </summary>
        public const string TABLE_NAME = "DmpStatusValue";
    }
}
