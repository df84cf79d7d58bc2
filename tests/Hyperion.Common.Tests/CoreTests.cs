using System;
using Hyperion.Common.Core;
using Hyperion.Common.Extensions;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class CoreTests
    {
        [Fact]
        public void FormatTimestampFallsBackToTheDefaultFormat()
        {
            var timestamp = new DateTime(2024, 3, 5, 14, 7, 9);

            Assert.Equal("2024-03-05 14:07:09", TextFormatting.FormatTimestamp(timestamp));
            Assert.Equal("2024-03-05", TextFormatting.FormatTimestamp(timestamp, TextFormatting.DATETIME_FORMAT_YYYYMMDD));
        }

        [Fact]
        public void IndexOfNthFindsOnlyAnExistingOccurrence()
        {
            Assert.Equal(3, "a,b,c".IndexOfNth(',', 2));
            Assert.Equal(-1, "a,b,c".IndexOfNth(',', 3));
            Assert.Equal(-1, "a,b,c".IndexOfNth(',', 0));
        }
    }
}
