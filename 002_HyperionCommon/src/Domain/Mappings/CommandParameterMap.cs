using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class CommandParameterMap : ClassMap<CommandParameter>
    {
        /// <summary>
        /// Kept as a constant so other code can name the table without a literal.
        /// </summary>
        public const string TABLE_NAME = "CommandParameter";
    }
}
