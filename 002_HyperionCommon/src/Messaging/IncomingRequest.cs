/*
 * Common state for an incoming HTTP request: the device id, the UTC time it was received, the
 * sender's host address, and an error list that subclasses fill while processing. GetErrors
 * flattens that list into text.
 */
using Hyperion.Common.Core;
using System;
using System.Text;
using System.Web;

namespace Hyperion.Common.Messaging
{
    public abstract class IncomingRequest
    {
        protected HttpRequestBase _request = null;

        public ErrorInformationCollection Errors { get; protected set; }

        public bool HasErrors { get { return Errors.Count > 0; } }

        public DateTime Received { get; set; }

        public string From { get; set; }

        public long DeviceId { get; set; }

        protected IncomingRequest(HttpRequestBase request, long deviceId)
        {
            DeviceId = deviceId;
            Received = DateTime.UtcNow;
            _request = request;
            // A null request is accepted here and only gives an empty From. The subclasses report
            // it as an error later, in ProcessRequest.
            From = _request == null ? "" : _request.UserHostAddress;
            Errors = new ErrorInformationCollection();
        }

        public string GetErrors()
        {
            // With no errors this returns an empty string. Otherwise each error gives one line,
            // plus a second line for its exception's message when there is one.
            if (!HasErrors) return "";

            StringBuilder sb = new StringBuilder();

            foreach (var error in Errors)
            {
                sb.AppendLine(error.Message);
                if (error.Exception != null)
                    sb.AppendLine(error.Exception.Message);
            }

            return sb.ToString();
        }
    }
}
