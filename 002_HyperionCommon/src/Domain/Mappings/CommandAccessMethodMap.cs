using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Mappings
{
  public class CommandAccessMethodMap : ClassMap<CommandAccessMethod>
  {
    /// <summary>
    /// Only the table name is given here; the map itself declares no id or columns.
    /// </summary>
    public const string TABLE_NAME = "CommandAccessMethod";

    public CommandAccessMethodMap()
    {
      Table(TABLE_NAME);
      CompositeId(x => x.Id)
          .KeyReference(k => k.Command, "CommandId")
          .KeyProperty(k => k.Method, p => p.Length(CommandAccessMethod.ACCESS_METHOD_MAX_LENGTH));
    }
  }
}
