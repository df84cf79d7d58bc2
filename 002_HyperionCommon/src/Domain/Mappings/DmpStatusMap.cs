/*
 * Maps the status of one parameter of a command on a dmp, keyed by the dmp command and the
 * parameter, with required, read-only and offset settings; its values are saved and deleted with
 * it.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusMap : ClassMap<DmpStatus>
    {
        public const string TABLE_NAME = "DmpStatus";

        /// <summary>
        /// Columns of the key, which DmpStatusValue repeats.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpId", "CommandId", "ParameterId" };

        public DmpStatusMap()
        {
            Table(TABLE_NAME);
            // DmpId and CommandId come from DmpCommandMap.KEY_COLUMNS and ParameterId is
            // KEY_COLUMNS[2], so this map's KEY_COLUMNS has to list those same names in that
            // order.
            CompositeId(x => x.Id)
                .KeyReference(k => k.DmpCommand, DmpCommandMap.KEY_COLUMNS)
                .KeyReference(k => k.Parameter, KEY_COLUMNS[2]);
            Map(x => x.Required);
            Map(x => x.ReadOnly);
            Map(x => x.OffsetParameter);
            Map(x => x.OffsetParameterId);
            HasMany(x => x.Values).KeyColumns.Add(KEY_COLUMNS).Inverse().Cascade.All();
        }
    }
}
