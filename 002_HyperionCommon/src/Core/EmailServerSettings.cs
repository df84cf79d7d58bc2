/*
 * Data-contract settings for reaching a mail server, serialized under lower-camel member names
 * with every member optional. The parameterless constructor sets the defaults: empty strings,
 * Constants.INVALID_PORT, SSL off and a 10000 ms timeout. Every other constructor chains to it
 * first and then overwrites only the fields it takes, so unset fields keep those defaults.
 * ToString masks the password.
 */
using System.Runtime.Serialization;

namespace Hyperion.Common.Core {
    [DataContract()]
    public class EmailServerSettings {
        /// <summary>
        /// Timeout in milliseconds used when none is given: 10000 ms, which is 10 seconds.
        /// </summary>
        public const int DEFAULT_CLIENT_TIMEOUT_MS = 10000;

        [DataMember(IsRequired = false, Name = "host")]
        public string Host { get; set; }
        [DataMember(IsRequired = false, Name = "port")]
        public int Port { get; set; }
        [DataMember(IsRequired = false, Name = "username")]
        public string Username { get; set; }
        [DataMember(IsRequired = false, Name = "password")]
        public string Password { get; set; }
        [DataMember(IsRequired = false, Name = "domain")]
        public string Domain { get; set; }
        [DataMember(IsRequired = false, Name = "enableSsl")]
        public bool EnableSsl { get; set; }
        [DataMember(IsRequired = false, Name = "fromName")]
        public string FromName { get; set; }
        [DataMember(IsRequired = false, Name = "fromAddress")]
        public string FromAddress { get; set; }
        [DataMember(IsRequired = false, Name = "clientTimeout")]
        public int ClientTimeout { get; set; }

        public EmailServerSettings() {
            // Strings start empty rather than null.
            Host = Username = Password = Domain = FromName = FromAddress = "";
            Port = Constants.INVALID_PORT;
            EnableSsl = false;
            ClientTimeout = DEFAULT_CLIENT_TIMEOUT_MS;
        }

        public EmailServerSettings(string host) : this() {
            Host = host;
        }

        public EmailServerSettings(string host, int port) : this() {
            Host = host;
            Port = port;
        }

        public EmailServerSettings(string host, int port, string username, string password) : this() {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
        }

        public EmailServerSettings(string host, int port, string username, string password, string domain) : this() {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            Domain = domain;
        }

        /// <summary>
        /// useSsl is stored as EnableSsl, and Domain keeps its empty default.
        /// </summary>
        public EmailServerSettings(string host, int port, string username, string password, bool useSsl)
            : this() {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            EnableSsl = useSsl;
        }

        public EmailServerSettings(string host, int port, string username, string password, string domain,
                                   bool useSsl)
            : this() {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            Domain = domain;
            EnableSsl = useSsl;
        }

        public override string ToString() {
            // The password is never written out; a fixed mask takes its place. FromName,
            // FromAddress and ClientTimeout are not included.
            return string.Format("HOST={0},PORT={1},USER={2},PASS=****,DOMAIN={3},SSL={4}", Host, Port, Username,
                                 Domain, EnableSsl);
        }
    }
}
