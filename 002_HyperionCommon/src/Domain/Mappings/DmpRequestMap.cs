/*
 * Maps a request to a dmp with an assigned id, the dmp and the command it targets, and its
 * parameters, which are saved and deleted with the request.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpRequestMap : ClassMap<DmpRequest>
    {
        public const string TABLE_NAME = "DmpRequest";

        public DmpRequestMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Assigned();
            References(x => x.Dmp);
            References(x => x.Command);
            HasMany(x => x.Parameters).Inverse().Cascade.All();
        }
    }
}
