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
  }
}
