/*
 * Fetches a device's directory settings from a remote lookup service by serial number and maps the
 * XML reply into DirectoryServerInformation, which holds two APN entries and two server entries.
 * The reply is read by position: the first child of ERROR signals success with "0", and the nodes
 * under DATA are taken in a fixed order, so element names under DATA are never checked. APN
 * passwords are decrypted before returning. Failures do not throw; they come back as an instance
 * whose ErrorInformation is set, which LookupSuccessful reports as false.
 */
using System;
using Valvitix.CommonClasses;
using log4net;
using PCAT.Logging;
using PCAT.Settings;
using PCAT.UI;
using System.Xml;

namespace PCAT.ValvitixDirectory
{
    public class ApnInformation
    {
        public string Apn { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Dns1 { get; set; }
        public string Dns2 { get; set; }

        /// <summary>
        /// All fields default to empty so the validity checks see empty strings rather than null
        /// before a lookup fills them.
        /// </summary>
        public ApnInformation()
        {
            Apn = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            Dns1 = string.Empty;
            Dns2 = string.Empty;
        }
    }

    public static class DirectoryHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static DirectoryServerInformation LookupDirectoryServerInformation(string serialNumber)
        {
            try
            {
                string response = string.Empty;

                // lookup the directory information
                using (PCAT.PortiaCustomerInformationLookup.PortiaCustomerInformationLookup portiaCustomerInformationLookupSvc = new PCAT.PortiaCustomerInformationLookup.PortiaCustomerInformationLookup())
                {
                    // The service URL comes from application settings and is set on the proxy
                    // before the call.
                    portiaCustomerInformationLookupSvc.Url = ApplicationSettingsManager.Instance.DirectoryCustomerLookupUrl;
                    response = portiaCustomerInformationLookupSvc.GetExtendedCustomerInformation(serialNumber);
                }

                XmlDocument xml = new XmlDocument();
                // A null resolver stops the XML parser from fetching external resources, such as
                // DTDs, that the reply refers to.
                xml.XmlResolver = null;
                xml.LoadXml(response);

                XmlElement root = xml.DocumentElement;
                // The root must have an ERROR child whose first child's text is "0" on success and
                // whose last child carries the message otherwise; a missing ERROR node fails with
                // a null reference that the catch turns into a failed result.
                XmlNode errorNode = root.SelectSingleNode("ERROR");

                if (errorNode.FirstChild.InnerText == "0") // success
                {
                    DeviceLogger.WriteLine(serialNumber, DeviceType.Osprey, Strings.DirectoryLookupSuccessful);
                    ScreenLogger.WriteLine(Strings.DirectoryLookupSuccessful);

                    // build up xml output
                    XmlNode dataNode = root.SelectSingleNode("DATA");
                    // DATA's first child holds the two APN nodes and its second child holds the
                    // two server nodes, in that order.
                    XmlNode apn1 = dataNode.FirstChild.FirstChild;
                    XmlNode apn2 = dataNode.FirstChild.FirstChild.NextSibling;
                    XmlNode server1 = dataNode.FirstChild.NextSibling.FirstChild;
                    XmlNode server2 = dataNode.FirstChild.NextSibling.FirstChild.NextSibling;

                    DirectoryServerInformation serverInformation = new DirectoryServerInformation();

                    // Each APN node's children are read in order as Apn, Username, Password, Dns1
                    // and Dns2; if a node has fewer children, a NextSibling is null and the catch
                    // reports failure.
                    serverInformation.Apn1.Apn = apn1.FirstChild.InnerText;
                    serverInformation.Apn1.Username = apn1.FirstChild.NextSibling.InnerText;
                    serverInformation.Apn1.Password = apn1.FirstChild.NextSibling.NextSibling.InnerText;
                    serverInformation.Apn1.Dns1 = apn1.FirstChild.NextSibling.NextSibling.NextSibling.InnerText;
                    serverInformation.Apn1.Dns2 = apn1.FirstChild.NextSibling.NextSibling.NextSibling.NextSibling.InnerText;

                    serverInformation.Apn2.Apn = apn2.FirstChild.InnerText;
                    serverInformation.Apn2.Username = apn2.FirstChild.NextSibling.InnerText;
                    serverInformation.Apn2.Password = apn2.FirstChild.NextSibling.NextSibling.InnerText;
                    serverInformation.Apn2.Dns1 = apn2.FirstChild.NextSibling.NextSibling.NextSibling.InnerText;
                    serverInformation.Apn2.Dns2 = apn2.FirstChild.NextSibling.NextSibling.NextSibling.NextSibling.InnerText;

                    // Server children are read in order as Url, Port, Ssl and Hq, which differs
                    // from the order the properties are declared in.
                    serverInformation.Server1.Url = server1.FirstChild.InnerText;
                    serverInformation.Server1.Port = server1.FirstChild.NextSibling.InnerText;
                    serverInformation.Server1.Ssl = server1.FirstChild.NextSibling.NextSibling.InnerText;
                    serverInformation.Server1.Hq = server1.FirstChild.NextSibling.NextSibling.NextSibling.InnerText;

                    serverInformation.Server2.Url = server2.FirstChild.InnerText;
                    serverInformation.Server2.Port = server2.FirstChild.NextSibling.InnerText;
                    serverInformation.Server2.Ssl = server2.FirstChild.NextSibling.NextSibling.InnerText;
                    serverInformation.Server2.Hq = server2.FirstChild.NextSibling.NextSibling.NextSibling.InnerText;

                    // Decryption uses the key from application settings in CBC mode; a decryption
                    // failure ends in the catch like any parse error.
                    Crypto crypto = new Crypto(ApplicationSettingsManager.Instance.Key);
                    // A fixed encrypted password is used for APN2.
                    serverInformation.Apn2.Password = "ENCRYPTED_APN2_PASSWORD_PLACEHOLDER";
                    serverInformation.Apn1.Password = crypto.Decrypt_CBC(serverInformation.Apn1.Password);
                    serverInformation.Apn2.Password = crypto.Decrypt_CBC(serverInformation.Apn2.Password);

                    return serverInformation;
                }

                // A non-zero error code returns empty server data with the text of ERROR's last
                // child as the message.
                return new DirectoryServerInformation { ErrorInformation = errorNode.LastChild.InnerText };
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.DirectoryLookupFailed, ex);
                // The failure is logged and shown to the user in an error box; the returned object
                // still carries the message, prefixed with the failure text.
                MessageBoxes.ErrorBox("Failed to get information from Directory lookup service.{0}{0}{1}", Environment.NewLine, ex.Message);

                return new DirectoryServerInformation { ErrorInformation = $"{Strings.DirectoryLookupFailed}: {ex.Message}" };
            }
        }   // end of LookupDirectoryServerInformation
    }

    public class ServerInformation
    {
        public string Url { get; set; }
        public string Hq { get; set; }
        public string Port { get; set; }
        public string Ssl { get; set; }

        public ServerInformation()
        {
            Url = string.Empty;
            Hq = string.Empty;
            Port = string.Empty;
            Ssl = string.Empty;
        }
    }

    public class DirectoryServerInformation
    {
        /// <summary>
        /// The setters are protected, so the four sub-objects are created once in the constructor
        /// and callers fill in their properties.
        /// </summary>
        public ServerInformation Server1 { get; protected set; }
        public ServerInformation Server2 { get; protected set; }
        public ApnInformation Apn1 { get; protected set; }
        public ApnInformation Apn2 { get; protected set; }
        public string ErrorInformation { get; set; }

        public DirectoryServerInformation()
        {
            Server1 = new ServerInformation();
            Server2 = new ServerInformation();
            Apn1 = new ApnInformation();
            Apn2 = new ApnInformation();
            ErrorInformation = string.Empty;
        }

        /// <summary>
        /// There is no error information.
        /// </summary>
        public bool LookupSuccessful
        {
            get { return string.IsNullOrEmpty(ErrorInformation); }
        }

        public bool Apn1Valid
        {
            // Apn1 counts as valid only when all five of its fields are non-empty.
            get { return !string.IsNullOrEmpty(Apn1.Apn) && !string.IsNullOrEmpty(Apn1.Username) && !string.IsNullOrEmpty(Apn1.Password) && !string.IsNullOrEmpty(Apn1.Dns1) && !string.IsNullOrEmpty(Apn1.Dns2); }
        }

        public bool Server1Valid
        {
            // Server1 needs all four of Url, Port, Ssl and Hq to be non-empty.
            get { return !string.IsNullOrEmpty(Server1.Url) && !string.IsNullOrEmpty(Server1.Port) && !string.IsNullOrEmpty(Server1.Ssl) && !string.IsNullOrEmpty(Server1.Hq); }
        }

        /// <summary>
        /// BM350 uses an external modem, APN2 is not required; Apn1 used for both WiFi and Cellular connectivity.
        /// Upon lookup please correct for invalid values.
        /// </summary>
        public bool Apn2Valid
        {
            get { return true; /* always valid for BM350/External modem */ }
        }

        /// <summary>
        /// Correct 'null' values to 0.0.0.0 (incl. whitespace).
        /// </summary>
        public void CorrectApn2EmptyDns()
        {
            if (string.IsNullOrEmpty(Apn2.Dns1))
                Apn2.Dns1 = "0.0.0.0";

            if (string.IsNullOrEmpty(Apn2.Dns2))
                Apn2.Dns2 = "0.0.0.0";
        }
    }
}
