using System;
using System.Device.Location;
using Hyperion.Common.Core;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class GpsPositionTests
    {
        [Fact]
        public void GeoCoordinateKeepsAPositionWithinRange()
        {
            GeoCoordinate coordinate = new GpsPosition(-90f, 180f).ToGeoCoordinate();

            Assert.Equal(-90.0, coordinate.Latitude);
            Assert.Equal(180.0, coordinate.Longitude);
        }

        [Theory]
        [InlineData(90.5f, 0f)]
        [InlineData(-90.5f, 0f)]
        [InlineData(0f, 180.5f)]
        [InlineData(0f, -180.5f)]
        public void GeoCoordinateRejectsAPositionOutOfRange(float latitude, float longitude)
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new GpsPosition(latitude, longitude).ToGeoCoordinate());
        }
    }
}
