/*
 * Checks how intake turns device text into parsed commands, and how HTTP requests turn a body or a
 * query string into message content. Each test builds input, calls Process or ProcessRequest, then
 * reads the parsed fields and the error list. The formatted errors are passed as the assertion
 * message, so a failure shows why. FakeRequest supplies a fixed ASCII body, a query collection and
 * a loopback host address, so the requests run without a web server.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using Hyperion.Common.Core;
using Hyperion.Common.Messaging;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class IntakeTests
    {
        private class FakeRequest : HttpRequestBase
        {
            private readonly MemoryStream _body;
            private readonly NameValueCollection _query;

            public FakeRequest(string body, NameValueCollection query = null)
            {
                _body = new MemoryStream(Encoding.ASCII.GetBytes(body ?? ""));
                // The stream starts at its end, as if the host had already read it; the text test
                // expects the request still to find every line and then to put Position back at
                // the end.
                _body.Position = _body.Length;
                _query = query ?? new NameValueCollection();
            }

            public override Stream InputStream { get { return _body; } }
            public override int ContentLength { get { return (int)_body.Length; } }
            public override string UserHostAddress { get { return "127.0.0.1"; } }
            public override NameValueCollection QueryString { get { return _query; } }
        }

        [Fact]
        public void InstallCommandReadsPositionIdSensorsAndCommands()
        {
            // CMDS entries are read as hex, so 400 becomes 0x400 (1024) and 1A becomes 0x1A (26),
            // while the IO entries come back as 1 and 4.
            var command = new IncomingInstallCommand("CSS,01,42,1,LAT=51.5,LONG=-0.125,UID=77,IO={1,4},CMDS={400,1A},XYZ=9");

            command.Process();

            Assert.False(command.HasErrors, command.Errors.Format());
            Assert.Equal(1, command.Header.CommandId);
            Assert.Equal(new GpsPosition(51.5f, -0.125f), command.Position);
            Assert.Equal(77, command.UniqueId);
            Assert.Equal(new[] { 1, 4 }, command.SensorIds);
            Assert.Equal(new[] { 0x400, 0x1A }, command.CommandIds);
            // XYZ is not a known install key, so it is expected to be dropped instead of kept in
            // Parameters.
            Assert.False(command.Parameters.ContainsKey("XYZ"));
        }

        [Fact]
        public void InstallCommandReadsAPointPositionUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so a parse that used the current culture would
            // misread 51.5; the position must still come out as 51.5 and -0.125.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var command = new IncomingInstallCommand("CSS,01,42,1,LAT=51.5,LONG=-0.125,UID=77");
                command.Process();
                Assert.Equal(new GpsPosition(51.5f, -0.125f), command.Position);
            }
            finally
            {
                // Restored in finally so that a failed assertion cannot leave the thread in de-DE
                // for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InstallCommandWithoutFullPositionOrABadHeaderIsRefused()
        {
            var noLongitude = new IncomingInstallCommand("CSS,01,42,1,LAT=51.5,UID=77");
            noLongitude.Process();
            // A latitude without a longitude yields exactly this one error, and UniqueId stays 0
            // although UID=77 is present, so the message is refused before its UID is taken.
            Assert.Equal(new[] { "Installation message does not contain full GPS information" }, noLongitude.Errors.Select(e => e.Message));
            Assert.Equal(0, noLongitude.UniqueId);

            // x cannot be read as a device id; the test expects that single error and no
            // parameters, even though STA is in the accepted key list.
            var badDevice = new IncomingTextCommand(0, "CSS,01,x,1A,STA=1", new[] { "STA" });
            badDevice.Process();
            Assert.Equal(new[] { "Failed to get Device ID" }, badDevice.Errors.Select(e => e.Message));
            Assert.Empty(badDevice.Parameters);
        }

        [Fact]
        public void TextRequestKeepsEachBodyLineAndLeavesTheStreamWhereItWas()
        {
            // Three CRLF-separated lines: HELLO is not a CSS command and is expected in Content
            // with CommandId 0 beside 0x1A and 0x400, until RemoveUnrecognisedMessages takes it
            // out and leaves 2.
            var http = new FakeRequest("CSS,01,42,1A,STA=1\r\nHELLO\r\nCSS,01,42,400");
            var request = new IncomingHttpTextRequest(http, 42);

            request.ProcessRequest();

            Assert.False(request.HasErrors, request.GetErrors());
            Assert.Equal("127.0.0.1", request.From);
            Assert.Equal(new[] { 0x1A, 0, 0x400 }, request.Content.Select(c => c.CommandId));
            Assert.Equal("HELLO", request.GetUnrecognisedMessages().Single().Content);
            request.RemoveUnrecognisedMessages();
            Assert.Equal(2, request.Content.Count);
            Assert.Equal(http.InputStream.Length, http.InputStream.Position);
        }

        [Fact]
        public void BinaryRequestTakesTheWholeBody()
        {
            // The body is taken byte for byte, including the trailing 1 and 0, so C, S, S and +
            // read back as 0x43, 0x53, 0x53 and 0x2B.
            var request = new IncomingHttpBinaryRequest(new FakeRequest("CSS+\x01\x00"), 42);

            request.ProcessRequest();

            Assert.False(request.HasErrors, request.GetErrors());
            Assert.Equal(new byte[] { 0x43, 0x53, 0x53, 0x2B, 1, 0 }, request.Content);

            var missing = new IncomingHttpBinaryRequest(null, 42);
            missing.ProcessRequest();
            // A null request gives one error, and GetErrors ends each message with
            // Environment.NewLine.
            Assert.Equal("Invalid request object" + Environment.NewLine, missing.GetErrors());
        }

        [Theory]
        [InlineData(SmsProviderId.WorldText, "mobile", "message", "timestamp")]
        [InlineData(SmsProviderId.Valvitix, "Sender", "Content", "Timestamp")]
        public void SmsRequestReadsItsProvidersQueryKeys(SmsProviderId provider, string sender, string text, string timestamp)
        {
            // The two providers name their sender, text and timestamp keys differently, in case
            // too, and each provider must read only its own names.
            var query = new NameValueCollection { { sender, "+447700900123" }, { text, "CSS,01,42,1A,STA=1" }, { timestamp, "2024-03-05 14:07:09" } };
            var request = new IncomingHttpSmsRequest(new FakeRequest(null, query), provider);

            request.ProcessRequest();

            Assert.False(request.HasErrors, request.GetErrors());
            Assert.Equal("+447700900123", request.From);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), request.Received);
            Assert.Equal(0x1A, request.Content.Single().CommandId);
            // The SMS request takes no device argument, so 42 comes from the message header.
            Assert.Equal(42, request.DeviceId);

            // Dropping only the timestamp key must raise an error and keep every message out of
            // Content.
            query.Remove(timestamp);
            var incomplete = new IncomingHttpSmsRequest(new FakeRequest(null, query), provider);
            incomplete.ProcessRequest();
            Assert.True(incomplete.HasErrors);
            Assert.Empty(incomplete.Content);
        }
    }
}
