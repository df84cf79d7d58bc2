using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;

namespace Hyperion.Common.Domain.Mappings
{
  public class CommandAccessMethodMap : ClassMap<CommandAccessMethod>
  {
    /// <summary>
    /// The table of the access methods (GPRS, SMS, SERIAL) each command may be sent by.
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
