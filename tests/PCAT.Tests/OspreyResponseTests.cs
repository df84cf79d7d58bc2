/*
 * Checks how OspreyResponse splits a reply. The comma header yields the command id, device id and
 * route code. NAME=value parameters are found in any case by the indexer, but ContainsParameter
 * matches case only when asked to ignore it. A reply without a valid header gives zeros and no
 * parameters.
 */
using System.Collections.Generic;
using PCAT.Core;
using Xunit;

namespace PCAT.Tests
{
    public class OspreyResponseTests
    {
        [Fact]
        public void ReadsTheHeaderAndTheParametersOfAReply()
        {
            var response = new OspreyResponse("CSS,FE3,2312345,17,CH=2,CAL_STATUS=CALIBRATED,ADDRESS=20\r\n");

            // FE3 is read as hexadecimal, while the device id and route code are decimal. Response
            // keeps the raw text, line ending included.
            Assert.Equal(0xFE3, response.CommandId);
            Assert.Equal(2312345, response.DeviceId);
            Assert.Equal(17, response.RouteCode);
            Assert.Equal("CALIBRATED", response["CAL_STATUS"]);
            Assert.Equal("20", response["address"]);
            Assert.Equal("CSS,FE3,2312345,17,CH=2,CAL_STATUS=CALIBRATED,ADDRESS=20\r\n", response.Response);
        }

        [Fact]
        public void MatchesParameterNamesInAnyCaseOnlyWhenAsked()
        {
            var response = new OspreyResponse("CSS,FD7,2312345,17,Battery Flag=FFFF");

            Assert.True(response.ContainsParameter("Battery Flag"));
            Assert.False(response.ContainsParameter("BATTERY FLAG"));
            Assert.True(response.ContainsParameter("BATTERY FLAG", true));
        }

        [Theory]
        [InlineData("INVALID COMMAND")]
        [InlineData("CSS,XYZ,2312345,17,COUNTRY=UK")]
        public void AReplyWithoutAValidHeaderHasNoCommandId(string text)
        {
            var response = new OspreyResponse(text);

            Assert.Equal(0, response.CommandId);
            Assert.Equal(0, response.DeviceId);
            Assert.False(response.ContainsParameter("CAL_STATUS", true));
            Assert.Throws<KeyNotFoundException>(() => response["CAL_STATUS"]);
        }
    }
}
