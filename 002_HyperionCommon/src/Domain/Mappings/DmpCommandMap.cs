using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpCommandMap : ClassMap<DmpCommand>
    {
        /// <summary>
        /// Distinct from Command and DeviceCommand, each of which has its own table.
        /// </summary>
        public const string TABLE_NAME = "DmpCommand";
    }
}
