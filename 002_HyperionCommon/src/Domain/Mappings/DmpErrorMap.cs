using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpErrorMap : ClassMap<DmpError>
    {
        /// <summary>
        /// Separate from DmpModemError, which maps to its own table.
        /// </summary>
        public const string TABLE_NAME = "DmpError";
    }
}
