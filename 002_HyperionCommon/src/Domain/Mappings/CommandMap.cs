/*
 * Maps Command with an id assigned from the system schema, its text fields and flags, and a
 * reference to its schema; it owns its access methods and parameters, which are saved and deleted
 * with it.
 */
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class CommandMap : ClassMap<Command>
    {
        public const string TABLE_NAME = "Command";

        public CommandMap()
        {
            Table(TABLE_NAME);
            // The id is the command number from the system schema.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Name);
            Map(x => x.Text);
            Map(x => x.Description);
            Map(x => x.AccessLevel);
            Map(x => x.IsRequest);
            Map(x => x.IncomingOnly);
            Map(x => x.Custom);
            References(x => x.Schema);
            // Inverse, so each access method's side writes the foreign key; Cascade.All carries
            // saves, updates and deletes of the command down to them.
            HasMany(x => x.AccessMethods).Inverse().Cascade.All();
            // This constraint name is the same one CommandParameterMap gives its command key
            // reference, so both mappings describe a single foreign key.
            HasMany(x => x.Parameters).Inverse().Cascade.All().ForeignKeyConstraintName("FK_CommandParameters_CommandId");
        }
    }
}
