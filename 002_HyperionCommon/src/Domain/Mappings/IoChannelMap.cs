/*
 * Maps an IO channel with an id assigned from the system schema, its direction and description,
 * range, scale factor and decimal places, and references to its unit of measurement and data type.
 */
using Hyperion.Common.Domain.Entity;
using FluentNHibernate.Mapping;


namespace Hyperion.Common.Domain.Mappings
{
    public class IoChannelMap : ClassMap<IoChannel>
    {
        public const string TABLE_NAME = "IoChannel";

        /// <summary>
        /// The limits for the direction and description columns are kept on this map and are used
        /// only by the two Map calls below.
        /// </summary>
        public const int DIRECTION_MAX_LENGTH = 256;

        public const int DESCRIPTION_MAX_LENGTH = 1024;

        public IoChannelMap()
        {
            Table(TABLE_NAME);
            // The id is the sensor id from the system schema.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.Direction).Length(DIRECTION_MAX_LENGTH);
            Map(x => x.Description).Length(DESCRIPTION_MAX_LENGTH);
            Map(x => x.RangeLow);
            Map(x => x.RangeHigh);
            Map(x => x.ScaleFactor);
            Map(x => x.DecimalPlaces);
            References(x => x.UnitOfMeasurement);
            References(x => x.DataType);
        }
    }
}
