/*
 * Checks pressure conversion between units, and the conversion of times to and from Unix seconds.
 */
using PCAT.Core;
using PCAT.Core.Extensions;
using Xunit;

namespace PCAT.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Each case gives what 1000 mbar is in that unit, used both as the result from millibar
        /// and as the input back to millibar.
        /// </summary>
        [Theory]
        [InlineData(UnitOfMeasurementId.Millibar, 1000.0)]
        [InlineData(UnitOfMeasurementId.Bar, 1.0)]
        [InlineData(UnitOfMeasurementId.Psi, 14.5038)]
        [InlineData(UnitOfMeasurementId.Kilopascal, 100.0)]
        [InlineData(UnitOfMeasurementId.Megapascal, 0.1)]
        [InlineData(UnitOfMeasurementId.Pascal, 100000.0)]
        public void PressureConvertsBetweenMillibarAndEachUnitBothWays(UnitOfMeasurementId unit, double perThousandMillibar)
        {
            // The third argument compares both values rounded to 6 decimal places.
            Assert.Equal(perThousandMillibar, UnitOfMeasurementConverter.ConvertPressure(1000, UnitOfMeasurementId.Millibar, unit), 6);
            Assert.Equal(1000, UnitOfMeasurementConverter.ConvertPressure(perThousandMillibar, unit, UnitOfMeasurementId.Millibar), 6);
            // Via another unit, e.g. 0.35 bar is 350 mbar, so 0.35 bar in psi is 350 mbar in psi.
            Assert.Equal(
                UnitOfMeasurementConverter.ConvertPressure(350, UnitOfMeasurementId.Millibar, unit),
                UnitOfMeasurementConverter.ConvertPressure(0.35, UnitOfMeasurementId.Bar, unit), 6);
        }

        [Fact]
        public void UnixTimeRoundTripsThroughTheDeviceTimestamp()
        {
            var time = new System.DateTime(2024, 1, 31, 14, 5, 9, System.DateTimeKind.Utc);

            Assert.Equal(1706709909L, time.ToUnixTime());
            // ToDateTime takes the seconds as uint, hence the cast; the round trip must give back
            // the same time.
            Assert.Equal(time, ((uint)time.ToUnixTime()).ToDateTime());
        }
    }
}
