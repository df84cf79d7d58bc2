/*
 * Sends a PendingMessage as email over SMTP using the server settings given at construction. The
 * outcome goes to the base class through OnMessageSent or OnMessageFailed, not through a return
 * value or an exception. A message that fails ValidateMessage, or whose MailMessage cannot be
 * built, fails with no send attempt. Otherwise the one SmtpClient is reconfigured from the
 * settings and up to RETRY_COUNT attempts are made, and if all fail, the text of the last
 * exception is reported. Dispose releases the client and sets it to null, so Send depends on being
 * called before Dispose.
 */
using System;
using System.Net;
using System.Net.Mail;
using Hyperion.Common.Core;
using Hyperion.Common.Domain.Entity;
using Hyperion.Common.Extensions;

namespace Hyperion.Common.Communications
{
    public class SmtpEmailCommunicationsSender : CommunicationsSenderBase, IEmailCommunicationsSender
    {
        /// <summary>
        /// This is the total number of attempts, not the number of extra retries: with 3, the send
        /// loop runs at most three times.
        /// </summary>
        private const int RETRY_COUNT = 3;
        /// <summary>
        /// Not readonly because Dispose sets it to null.
        /// </summary>
        private SmtpClient _client;
        private readonly EmailServerSettings _settings;

        public SmtpEmailCommunicationsSender(EmailServerSettings settings)
        {
            _settings = settings;
            _client = new SmtpClient();
        }

        public override CommsType CommsType
        {
            get { return CommsType.Email; }
        }

        public override void Send(PendingMessage message)
        {
            if (!ValidateMessage(message))
            {
                OnMessageFailed(message, Errors.Format());
                return;
            }

            // The client is reused across calls, but its properties are reassigned from _settings
            // before every send.
            SetupClient();

            MailMessage mail = null;
            try
            {
                mail = new MailMessage
                {
                    From = new MailAddress(_settings.FromAddress),
                    Subject = message.Subject,
                    Body = message.Content
                };

                // An address that MailAddressCollection cannot parse (or a bad sender or subject)
                // fails the message at once, with no send attempt.
                mail.To.Add(message.To);
            }
            catch (Exception e)
            {
                // mail is still null if the MailMessage initializer threw, for example on an
                // unparsable FromAddress, so the null-conditional call is needed.
                mail?.Dispose();
                OnMessageFailed(message, e.Message);
                return;
            }

            // attempt to send the email and keep track of how many times we retry if there
            // are problems e.g. no network. 
            var success = false;
            var errorMessage = "";
            // Trace: retry starts at 3 and each failure takes it down by one; after the third
            // failure it is 0, so the loop ends with success false.
            var retry = RETRY_COUNT;
            do
            {
                try
                {
                    _client.Send(mail);
                    success = true;
                }
                catch (Exception e)
                {
                    errorMessage = e.Message;
                    retry--;
                }
            } while (!success && retry > 0);

            // The MailMessage is disposed on both outcomes before either callback runs.
            mail.Dispose();

            if (success)
            {
                OnMessageSent(message);
                return;
            }

            // errorMessage holds only the exception text from the final attempt; earlier failures
            // are overwritten.
            OnMessageFailed(message, errorMessage);
        }

        private void SetupClient()
        {
            _client.Host = _settings.Host;

            _client.Port = _settings.Port;

            // if Username not set then assume no authentication required
            if (string.IsNullOrEmpty(_settings.Username))
            {
                // UseDefaultCredentials makes SmtpClient send the current process's default
                // network credentials.
                _client.UseDefaultCredentials = true;
            }
            else
            {
                _client.UseDefaultCredentials = false;
                // Domain is passed as the credential's domain alongside the user name and
                // password.
                _client.Credentials = new NetworkCredential(_settings.Username, _settings.Password, _settings.Domain);
            }
            
            _client.EnableSsl = _settings.EnableSsl;

            _client.DeliveryMethod = SmtpDeliveryMethod.Network;

            // SmtpClient.Timeout is in milliseconds and applies to each attempt, so with 30000 a
            // message that keeps timing out can block Send for about 90 seconds.
            _client.Timeout = _settings.ClientTimeout;
        }

        public override void Dispose()
        {
            // The null check and reset make a second Dispose call do nothing.
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }
    }
}
