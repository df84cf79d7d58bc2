/*
 * Maps an alert on a dmp channel, keyed by the channel together with the alert type and offset,
 * holding its status, value, retry count and last update; its change history is saved and deleted
 * with it.
 */
using Hyperion.Common.Core;
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelAlertMap : ClassMap<DmpChannelAlert>
    {
        public const string TABLE_NAME = "DmpChannelAlert";

        /// <summary>
        /// Columns of the key, which DmpChannelAlertChange repeats.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpId", "ChannelNumber", "Type", "`Offset`" };

        public DmpChannelAlertMap()
        {
            Table(TABLE_NAME);
            // The channel supplies DmpId and ChannelNumber through DmpChannelMap.KEY_COLUMNS, and
            // type and offset use entries 2 and 3 here, so KEY_COLUMNS must keep this exact order.
            CompositeId(x => x.Id)
                .KeyReference(k => k.DmpChannel, DmpChannelMap.KEY_COLUMNS)
                .KeyProperty(k => k.Type, KEY_COLUMNS[2])
                .KeyProperty(k => k.Offset, KEY_COLUMNS[3]);
            Map(x => x.Status);
            Map(x => x.LastUpdated);
            Map(x => x.LastUpdatedBy).Length(Constants.USERNAME_MAX_LENGTH);
            Map(x => x.RetryCount);
            Map(x => x.Value);
            // Changes join on all four key columns, which DmpChannelAlertChangeMap's reference
            // repeats; the change side writes them.
            HasMany(x => x.Changes).KeyColumns.Add(KEY_COLUMNS).Inverse().Cascade.All();
        }
    }
}
