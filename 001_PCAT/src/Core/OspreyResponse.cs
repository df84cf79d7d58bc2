using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PCAT.Core
{
    /// <summary>
    /// One reply from the device: "CSS,&lt;command id, hex&gt;,&lt;device id&gt;,&lt;route code&gt;,KEY=VALUE,...",
    /// e.g. "CSS,FE8,2312345,17,COUNTRY=UK". Any other text (an empty reply, "INVALID COMMAND")
    /// leaves the command id, device id and route code at 0; its KEY=VALUE items are still read.
    /// </summary>
    public class OspreyResponse
    {
        private const string IDENT = "CSS";

        /// <summary>
        /// Keys keep the case they were sent in; lookups through the indexer ignore case.
        /// </summary>
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Parses a reply; surrounding white space and line ends are ignored.
        /// </summary>
        /// <param name="response">the reply as read from the port (may be empty)</param>
        public OspreyResponse(string response)
        {
            Response = response ?? string.Empty;

            string[] items = Response.Trim().Split(',');

            int commandId;
            long deviceId;
            int routeCode;
            if (items.Length >= 4 && items[0] == IDENT
                && int.TryParse(items[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out commandId)
                && long.TryParse(items[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId)
                && int.TryParse(items[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out routeCode))
            {
                CommandId = commandId;
                DeviceId = deviceId;
                RouteCode = routeCode;
            }

            foreach (string item in items.Skip(1))
            {
                int index = item.IndexOf('=');
                string key = index > 0 ? item.Substring(0, index).Trim() : string.Empty;

                if (key.Length > 0 && !_parameters.ContainsKey(key))
                {
                    _parameters.Add(key, item.Substring(index + 1).Trim());
                }
            }
        }

        /// <summary>
        /// The reply as it was given.
        /// </summary>
        public string Response { get; }

        /// <summary>
        /// The command id (e.g. 0xFE3 for a calibration-info reply), or 0 if the reply has no header.
        /// </summary>
        public int CommandId { get; }

        public long DeviceId { get; }

        public int RouteCode { get; }

        /// <summary>
        /// The value of a parameter (key in any case). Throws KeyNotFoundException if the reply does
        /// not carry it.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value;
                if (!_parameters.TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException(string.Format("The response has no parameter '{0}': {1}", key, Response.Trim()));
                }

                return value;
            }
        }

        /// <summary>
        /// Whether the reply carries the parameter.
        /// </summary>
        /// <param name="key">parameter name</param>
        /// <param name="ignoreCase">true to match the name in any case</param>
        public bool ContainsParameter(string key, bool ignoreCase = false)
        {
            return ignoreCase ? _parameters.ContainsKey(key) : _parameters.Keys.Any(x => x == key);
        }
    }
}
