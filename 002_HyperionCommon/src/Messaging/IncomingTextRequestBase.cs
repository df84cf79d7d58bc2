using Hyperion.Common.Core;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Hyperion.Common.Messaging
{
    public abstract class IncomingTextRequestBase : IncomingRequest
    {
        public abstract void ProcessRequest();

        /// <summary>
        /// Content submitted with the request
        /// </summary>
        public IList<IncomingRequestContent> Content { get; set; }

        protected IncomingTextRequestBase(HttpRequestBase request, long deviceId)
            : base(request, deviceId)
        {
            Content = new List<IncomingRequestContent>();
        }

        /// <summary>
        /// Get messages that could not be recognised
        /// </summary>
        public IList<IncomingRequestContent> GetUnrecognisedMessages()
        {
            // ToList takes a snapshot, so the caller can change Content while using the result.
            return Content.Where(c => (c.IsValid == false)).ToList();
        }

        /// <summary>
        /// Remove messages that could not be recognised
        /// </summary>
        public void RemoveUnrecognisedMessages()
        {
            // This iterates the snapshot, so removing from Content does not break enumeration.
            // Remove drops the first equal entry.
            foreach (var content in GetUnrecognisedMessages())
                Content.Remove(content);
        }
    }
}
