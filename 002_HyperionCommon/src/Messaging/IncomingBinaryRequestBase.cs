/*
 * Base for incoming requests whose body is kept as raw bytes. Subclasses implement ProcessRequest
 * to fill Content, which starts as an empty list, and report problems through the inherited
 * Errors.
 */
using System.Collections.Generic;
using System.Web;

namespace Hyperion.Common.Messaging
{
    public abstract class IncomingBinaryRequestBase : IncomingRequest
    {
        public abstract void ProcessRequest();

        /// <summary>
        /// Raw content submitted with the request
        /// </summary>
        public List<byte> Content { get; set; }

        public IncomingBinaryRequestBase(HttpRequestBase request, long deviceId)
            : base(request, deviceId)
        {
            Content = new List<byte>();
        }
    }
}
