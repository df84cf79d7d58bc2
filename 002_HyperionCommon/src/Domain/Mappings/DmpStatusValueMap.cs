/*
 * Maps one value of a dmp status at a given offset, holding Value and CurrentValue, a status, a
 * retry count, the last update time and additional information; its change history is saved and
 * deleted with it.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpStatusValueMap : ClassMap<DmpStatusValue>
    {
        public const string TABLE_NAME = "DmpStatusValue";

        /// <summary>
        /// Columns of the key, which DmpStatusValueChange repeats.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpId", "CommandId", "ParameterId", "`Offset`" };

        public DmpStatusValueMap()
        {
            Table(TABLE_NAME);
            // DmpStatusMap's three key columns plus the Offset column make up the key; the
            // backticks make NHibernate quote that column name for the database dialect.
            CompositeId(x => x.Id)
                .KeyReference(k => k.DmpStatus, DmpStatusMap.KEY_COLUMNS)
                .KeyProperty(k => k.Offset, KEY_COLUMNS[3]);
            Map(x => x.Status);
            Map(x => x.Value).Length(DmpStatusValue.VALUE_MAX_LENGTH);
            Map(x => x.CurrentValue).Length(DmpStatusValue.VALUE_MAX_LENGTH);
            Map(x => x.LastUpdated);
            Map(x => x.AdditionalInformation).Length(DmpStatusValue.ADDITIONAL_INFORMATION_MAX_LENGTH);
            Map(x => x.RetryCount);
            // Changes join on all four columns, the same ones DmpStatusValueChangeMap's reference
            // uses.
            HasMany(x => x.Changes).KeyColumns.Add(KEY_COLUMNS).Inverse().Cascade.All();
        }
    }
}
