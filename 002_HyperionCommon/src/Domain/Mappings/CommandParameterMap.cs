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

        public CommandParameterMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyReference(k => k.Command, p => p.ForeignKey("FK_CommandParameters_CommandId"), "CommandId")
                .KeyReference(k => k.Parameter, p => p.ForeignKey("FK_CommandParameters_ParameterId"), "ParameterId");
            Map(x => x.Required);
            Map(x => x.ReadOnly);
            // OFFSET is a reserved word in MariaDB that the connector does not list, so the map quotes it.
            Map(x => x.Offset).Column("`Offset`");
            Map(x => x.OffsetParameterId);
        }
    }
}
