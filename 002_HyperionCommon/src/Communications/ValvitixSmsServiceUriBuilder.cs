/*
 * Builds the GET URI for an SMS sending service from five named fields kept in a dictionary of
 * objects. The typed properties read and write that dictionary under fixed keys. The constructor
 * seeds all five keys, with Binary set to "0" and the rest empty, and no shown member removes a
 * key. SetValue and GetValue reach the same dictionary by any key, but URI emits only the five
 * known keys, each URL-encoded, in a fixed order.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Hyperion.Common.Communications
{
    public class ValvitixSmsServiceUriBuilder
    {
        private const string BASE_URL = "http://messaging.example/MessageSender.aspx";

        private const string SIM_NUMBER_KEY = "SimNumber";
        private const string MESSAGE_KEY = "Message";
        private const string ACCESS_KEY_KEY = "AccessKey";
        private const string BINARY_KEY = "Binary";
        private const string DATABASE_KEY = "Database";

        /// <summary>
        /// The getters go through ToString, so a non-string value stored under this key with
        /// SetValue comes back as its text form.
        /// </summary>
        public string SimNumber
        {
            get { return _values[SIM_NUMBER_KEY].ToString(); }
            set { _values[SIM_NUMBER_KEY] = value; }
        }

        public string Message
        {
            get { return _values[MESSAGE_KEY].ToString(); }
            set { _values[MESSAGE_KEY] = value; }
        }

        public string AccessKey
        {
            get { return _values[ACCESS_KEY_KEY].ToString(); }
            set { _values[ACCESS_KEY_KEY] = value; }
        }

        public string Binary
        {
            get { return _values[BINARY_KEY].ToString(); }
            set { _values[BINARY_KEY] = value; }
        }

        public string Database
        {
            get { return _values[DATABASE_KEY].ToString(); }
            set { _values[DATABASE_KEY] = value; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the dictionary exists when the
        /// constructor assigns the properties.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public ValvitixSmsServiceUriBuilder()
        {
            _values.Clear();

            SimNumber = "";
            Message = "";
            AccessKey = "";
            Binary = "0";
            Database = "";
        }

        public void SetValue(string key, object value)
        {
            _values[key] = value;
        }

        /// <summary>
        /// Unlike the property getters, an unknown key returns null here instead of throwing.
        /// </summary>
        public object GetValue(string key)
        {
            if (_values.ContainsKey(key))
                return _values[key];

            return null;
        }

        public string URI
        {
            get
            {
                var sb = new StringBuilder(BASE_URL);

                if (_values.Count == 0)
                    return sb.ToString();

                // Unlike the property getters, each value is cast to string here.
                // HttpUtility.UrlEncode turns spaces into '+', so Message "Hi there" becomes
                // "&Message=Hi+there". Extra keys added through SetValue never appear in the URI.
                sb.AppendFormat("?{0}={1}", SIM_NUMBER_KEY, HttpUtility.UrlEncode((string) _values[SIM_NUMBER_KEY]));
                sb.AppendFormat("&{0}={1}", MESSAGE_KEY, HttpUtility.UrlEncode((string) _values[MESSAGE_KEY]));
                sb.AppendFormat("&{0}={1}", ACCESS_KEY_KEY, HttpUtility.UrlEncode((string) _values[ACCESS_KEY_KEY]));
                sb.AppendFormat("&{0}={1}", BINARY_KEY, HttpUtility.UrlEncode((string) _values[BINARY_KEY]));
                sb.AppendFormat("&{0}={1}", DATABASE_KEY, HttpUtility.UrlEncode((string) _values[DATABASE_KEY]));

                return sb.ToString();
            }
        }
    }
}
