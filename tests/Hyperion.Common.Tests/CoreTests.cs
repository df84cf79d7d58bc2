/*
 * Checks three helpers without a database: timestamp formatting with and without an explicit
 * format, finding the nth occurrence of a character, and status descriptions surviving a round
 * trip through an int.
 */
using System;
using System.Linq;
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
            // Counting is one-based: the second comma of "a,b,c" is at index 3, while asking for a
            // third or a zeroth comma gives -1.
            Assert.Equal(3, "a,b,c".IndexOfNth(',', 2));
            Assert.Equal(-1, "a,b,c".IndexOfNth(',', 3));
            Assert.Equal(-1, "a,b,c".IndexOfNth(',', 0));
        }

        [Fact]
        public void ExchangeStatusesStoredAsNumbersKeepTheirOwnDescriptions()
        {
            // Each status is turned into an int and back, and must still give its own description,
            // in the same order.
            Assert.Equal(new[] { "The parameter's value is too long to be processed by a device", "This parameter is not valid. It does not provide a valid Parameter Offset ID" },
                         new[] { ExchangeStatusId.ParameterValueTooLong, ExchangeStatusId.InvalidArrayOffsetParameter }
                             .Select(x => EnumUtility.GetDescription(ExchangeStatusIdExtensions.FromInt(x.ToInt()))));
        }
    }
}
