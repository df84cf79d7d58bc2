/*
 * Maps one channel of a dmp, keyed by the dmp and the channel number, with references to its IO
 * channel and display setting, and a Request value.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class DmpChannelMap : ClassMap<DmpChannel>
    {
        public const string TABLE_NAME = "DmpChannel";

        /// <summary>
        /// Columns of the key, which the tables of the channel's children repeat.
        /// </summary>
        public static readonly string[] KEY_COLUMNS = { "DmpId", "ChannelNumber" };

        public DmpChannelMap()
        {
            Table(TABLE_NAME);
            // KEY_COLUMNS[0] and [1] name the key columns, and DmpChannelAlertMap's key reference
            // reuses this array, so renaming an entry here renames the alert's columns as well.
            CompositeId(x => x.Id)
                .KeyReference(k => k.Dmp, KEY_COLUMNS[0])
                .KeyProperty(k => k.ChannelNumber, KEY_COLUMNS[1]);
            References(x => x.IoChannel);
            References(x => x.DisplaySetting);
            Map(x => x.Request);
        }
    }
}
