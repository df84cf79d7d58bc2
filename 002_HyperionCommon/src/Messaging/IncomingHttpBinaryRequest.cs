/*
 * Reads the whole HTTP request body into the inherited Content byte list. Failures, including a
 * null request, are recorded in Errors instead of being thrown.
 */
using System.Web;

namespace Hyperion.Common.Messaging
{
    public class IncomingHttpBinaryRequest : IncomingBinaryRequestBase
    {
        public IncomingHttpBinaryRequest(HttpRequestBase request, long deviceId)
            : base(request, deviceId)
        {

        }

        public override void ProcessRequest()
        {
            // check parameters
            if (_request == null)
            {
                Errors.Add("Invalid request object");
                return;
            }

            try
            {
                long pos = _request.InputStream.Position;
                // Rewinds to the start so that earlier reads of the stream do not cut off the
                // body. The saved position is put back afterwards so other readers see the stream
                // where they left it.
                _request.InputStream.Position = 0;

                // The buffer is sized from the declared ContentLength.
                byte[] buffer = new byte[_request.ContentLength];
                _request.InputStream.Read(buffer, 0, _request.ContentLength);
                Content.AddRange(buffer);

                _request.InputStream.Position = pos;
            }
            catch (System.Exception ex)
            {
                // The exception is kept with its message so the caller can inspect it through
                // Errors or GetErrors.
                Errors.Add("Failed to read request's input stream", ex);
            }
        }
    }
}
