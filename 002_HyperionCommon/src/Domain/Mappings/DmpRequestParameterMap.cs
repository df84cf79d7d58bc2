/*
 * Maps one parameter of a dmp request, keyed by the request and the parameter, with an optional
 * OffsetParameterId and the values that belong to it.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpRequestParameterMap : ClassMap<DmpRequestParameter>
    {
        public const string TABLE_NAME = "DmpRequestParameter";

        /// <summary>
        /// Columns of the key, which DmpRequestValue repeats.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpRequestId", "ParameterId" };

        public DmpRequestParameterMap()
        {
            Table(TABLE_NAME);
            CompositeId(x => x.Id)
                .KeyReference(k => k.Request, KEY_COLUMNS[0])
                .KeyReference(k => k.Parameter, KEY_COLUMNS[1]);
            Map(x => x.OffsetParameterId);
            // Values join on both key columns and are held as an unordered set;
            // DmpRequestValueMap's key reference reads this same KEY_COLUMNS array.
            HasMany(x => x.Values).KeyColumns.Add(KEY_COLUMNS).AsSet().Inverse().Cascade.All();
        }
    }
}
