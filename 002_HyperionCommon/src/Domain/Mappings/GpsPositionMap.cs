using FluentNHibernate.Mapping;
using Hyperion.Common.Core;

namespace Hyperion.Common.Domain.Mappings
{
    /// <summary>
    /// The Latitude and Longitude columns of every entity with a position.
    /// </summary>
    public class GpsPositionMap : ComponentMap<GpsPosition>
    {
        public GpsPositionMap()
        {
            Map(x => x.Latitude);
            Map(x => x.Longitude);
        }
    }
}
