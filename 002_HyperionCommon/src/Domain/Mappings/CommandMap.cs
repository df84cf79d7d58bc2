using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class CommandMap : ClassMap<Command>
    {
        /// <summary>
        /// Same as the entity name; Groups is the only table here that differs.
        /// </summary>
        public const string TABLE_NAME = "Command";
    }
}
