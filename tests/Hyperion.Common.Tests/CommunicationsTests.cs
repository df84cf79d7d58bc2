/*
 * Exercises the SMTP and SMS senders against local conditions only. A small SMTP server on the
 * loopback address refuses a set number of sessions and then records the mail it receives, so the
 * test can check that the sender keeps retrying and raises MessageSent once. A port with no
 * listener checks that a failure is reported exactly once. The SMS test checks the MessageFailed
 * reason when the database cannot be reached, and checks the exact query encoding of the service
 * URI.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Hyperion.Common.Communications;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Xunit;

namespace Hyperion.Common.Tests
{
    public class CommunicationsTests
    {
        /// <summary>
        /// One message shared by both SMTP tests; the server-side assertions look for its subject
        /// and content.
        /// </summary>
        private static readonly PendingMessage Mail = new PendingMessage { To = "ops@example.com", Subject = "Alarm", Content = "Device 42 high" };

        /// <summary>
        /// Stands in for an SMTP server on 127.0.0.1: greets the first <paramref name="refused"/>
        /// sessions with 421 and hangs up, then takes each mail of the next session.
        /// </summary>
        private static async Task<List<string>> SmtpServer(TcpListener listener, int refused)
        {
            var mails = new List<string>();
            // Runs refused + 1 sessions: with refused = 2, sessions 0 and 1 get 421 and session 2
            // is served.
            for (int session = 0; session <= refused; session++)
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine(session < refused ? "421 busy" : "220 stand-in");
                    StringBuilder data = null;
                    string line;
                    // Only the final session reads commands; refused sessions close right after
                    // their greeting.
                    while (session == refused && (line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                    {
                        // While inside DATA, every line up to a lone "." belongs to the mail body.
                        if (data != null && line != ".") { data.AppendLine(line); continue; }
                        // The lone "." ends the body, which is stored as one mail and answered
                        // with 250 below.
                        if (data != null) { mails.Add(data.ToString()); data = null; }
                        else if (line.StartsWith("DATA")) { data = new StringBuilder(); writer.WriteLine("354 go on"); continue; }
                        // Every other command, such as EHLO, MAIL or RCPT, simply gets 250.
                        writer.WriteLine("250 ok");
                    }
                }
            }
            // Stopped after the last session, so any later connection attempt is refused.
            listener.Stop();
            return mails;
        }

        /// <summary>
        /// The tests read outcomes as soon as this returns, so they rely on the events having been
        /// raised by the end of Send or Dispose.
        /// </summary>
        private static List<string> Send(int port, List<string> outcomes)
        {
            var sender = new SmtpEmailCommunicationsSender(new EmailServerSettings("127.0.0.1", port, "hyperion", "secret") { FromAddress = "hyperion@example.com" });
            sender.MessageSent += (s, e) => outcomes.Add("sent " + e.Message.To);
            sender.MessageFailed += (s, e) => outcomes.Add("failed " + e.Reason);
            sender.Send(Mail);
            sender.Dispose();
            return outcomes;
        }

        [Fact]
        public void SmtpSenderRetriesUntilTheServerTakesTheMail()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // With two refused sessions, the sender has to connect three times before the mail
            // gets through.
            Task<List<string>> server = SmtpServer(listener, 2);

            Assert.Equal(new[] { "sent ops@example.com" }, Send(((IPEndPoint)listener.LocalEndpoint).Port, new List<string>()));

            // Waits up to ten seconds for the server to finish and return what it received.
            Assert.True(server.Wait(10000));
            string mail = Assert.Single(server.Result);
            Assert.Contains("Subject: Alarm", mail);
            Assert.Contains("Device 42 high", mail);
        }

        [Fact]
        public void SmtpSenderReportsFailureWhenNoServerListens()
        {
            // Takes a free port and then stops listening on it, so connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            List<string> outcomes = Send(port, new List<string>());

            Assert.StartsWith("failed ", Assert.Single(outcomes));
        }

        [Fact]
        public void SmsSenderStopsAtTheAccessKeyDatabaseAndItsUriEncodesEveryValue()
        {
            var failures = new List<string>();
            var sender = new ValvitixSmsCommunicationsSender("Data Source=127.0.0.1,1;Initial Catalog=PORTIA;User ID=sms;Password=sms;Connect Timeout=2");
            sender.MessageFailed += (s, e) => failures.Add(e.Reason);
            sender.Send(new PendingMessage { To = "+447700900123", Content = "CSS,01,42,1A,STA=1 & \"x\"" });
            Assert.Equal(new[] { "Failed to connect to messaging database" }, failures);
            Assert.True(sender.HasErrors());

            var builder = new ValvitixSmsServiceUriBuilder { AccessKey = "k/1", Database = "PORTIA", SimNumber = "+447700900123", Message = "CSS,01,42,1A,STA=1 & \"x\"" };
            // Each reserved character is escaped: + to %2b, comma to %2c, = to %3d, & to %26, a
            // quote to %22, / to %2f, and a space to +.
            Assert.Equal("http://messaging.example/MessageSender.aspx?SimNumber=%2b447700900123&Message=CSS%2c01%2c42%2c1A%2cSTA%3d1+%26+%22x%22&AccessKey=k%2f1&Binary=0&Database=PORTIA", builder.URI);
            // Parsing the query again checks that every value decodes back to its original text.
            NameValueCollection query = HttpUtility.ParseQueryString(WebRequest.Create(builder.URI).RequestUri.Query);
            Assert.Equal(new[] { "+447700900123", "CSS,01,42,1A,STA=1 & \"x\"", "k/1", "0", "PORTIA" },
                         new[] { query["SimNumber"], query["Message"], query["AccessKey"], query["Binary"], query["Database"] });
        }
    }
}
