/*
 * Maps DisplaySetting with a native-generated id, decimal places and a unit of measurement; its
 * channel list is inverse, so DmpChannel's DisplaySetting reference writes the link.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class DisplaySettingMap : ClassMap<DisplaySetting>
    {
        public const string TABLE_NAME = "DisplaySetting";

        public DisplaySettingMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.DecimalPlaces);
            References(x => x.UnitOfMeasurement);
            HasMany(x => x.DmpChannels).Inverse();
        }
    }
}
