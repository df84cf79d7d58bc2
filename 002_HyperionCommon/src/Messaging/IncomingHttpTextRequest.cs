/*
 * Splits the HTTP request body into lines and wraps each one in an IncomingRequestContent added to
 * Content. The text is decoded as UTF-8 unless a byte-order mark says otherwise. Errors are
 * collected instead of thrown, and the stream position is restored after a successful read.
 */
using Hyperion.Common.Core;
using System.IO;
using System.Text;
using System.Web;

namespace Hyperion.Common.Messaging
{
    public class IncomingHttpTextRequest : IncomingTextRequestBase
    {
        public IncomingHttpTextRequest(HttpRequestBase request, long deviceId)
            : base(request, deviceId)
        {

        }

        public override void ProcessRequest()
        {
            // check parameters
            if (_request == null)
            {
                Errors.Add(new ErrorInformation("Invalid request object"));
                return;
            }

            try
            {
                string line = null;
                long pos = _request.InputStream.Position;
                // Rewinds so the whole body is read even if something has already consumed the
                // stream. The old position is put back after reading.
                _request.InputStream.Position = 0;

                // leaveOpen: disposing the reader must not close the request's stream, which is
                // repositioned below.
                using (StreamReader sr = new StreamReader(_request.InputStream, Encoding.UTF8, true, 1024, true))
                {
                    // ReadLine strips the line endings. An empty body adds nothing, while a blank
                    // line in the body is added as empty content.
                    while ((line = sr.ReadLine()) != null)
                        Content.Add(new IncomingRequestContent(line));
                }

                _request.InputStream.Position = pos;
            }
            catch (System.Exception ex)
            {
                Errors.Add(new ErrorInformation("Failed to read request's input stream", ex));
            }
        }
    }
}
