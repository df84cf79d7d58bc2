/*
 * Maps a modem error with an assigned id, its type and value, and its parent dmp error;
 * DmpErrorMap saves and deletes these rows with that parent.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpModemErrorMap : ClassMap<DmpModemError>
    {
        public const string TABLE_NAME = "DmpModemError";

        public DmpModemErrorMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.ErrorType);
            Map(x => x.Value);
            References(x => x.DmpError);
        }
    }
}
