/*
 * Maps one reading in a report, with a native-generated id, the channel number, a timestamp, min,
 * max and average values and a reading status; its notes are saved and deleted with it.
 */
using FluentNHibernate.Mapping;
using Hyperion.Common.Domain.Entity;


namespace Hyperion.Common.Domain.Mappings
{
    public class ReadingMap : ClassMap<Reading>
    {
        public const string TABLE_NAME = "Reading";

        public ReadingMap()
        {
            Table(TABLE_NAME);
            Id(x => x.Id).GeneratedBy.Native();
            References(x => x.Report);
            Map(x => x.ChannelNumber);
            Map(x => x.Timestamp);
            Map(x => x.Min);
            Map(x => x.Max);
            Map(x => x.Avg);
            Map(x => x.ReadingStatus);
            HasMany(x => x.Notes).Inverse().Cascade.All();
        }
    }
}
