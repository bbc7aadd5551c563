using System;
using System.Net;
using System.Net.Http;

namespace BrireTo.SDK.BraviRa.Net
{
    /// <summary>
    /// Outcome of an HTTP request to a meter or server.
    /// </summary>
    public enum HttpResponseStatus
    {
        OK,
        NotFound,
        Failed,
        Unreachable
    }

    /// <summary>
    /// The answer of an HTTP request: its outcome, the body as received
    /// (<see cref="AcceptData"/>) and the part of it the request was made for
    /// (<see cref="ResponseData"/>). Both texts stay readable after the answer is disposed.
    /// </summary>
    public class HttpResponse : IDisposable
    {
        private HttpResponseMessage _message;

        public HttpResponse(HttpResponseMessage message, HttpResponseStatus status, string acceptData, string responseData)
        {
            _message = message;
            Status = status;
            AcceptData = acceptData;
            ResponseData = responseData;
        }

        public HttpResponseStatus Status { get; }

        /// <summary>
        /// The body as received; null when none came.
        /// </summary>
        public string AcceptData { get; }

        /// <summary>
        /// The part of the body the request was made for; null when none came.
        /// </summary>
        public string ResponseData { get; }

        public static HttpResponseStatus StatusOf(HttpStatusCode code)
        {
            int value = (int)code;
            return value >= 200 && value < 300 ? HttpResponseStatus.OK
                : code == HttpStatusCode.NotFound ? HttpResponseStatus.NotFound
                : HttpResponseStatus.Failed;
        }

        /// <summary>
        /// Releases the underlying HTTP answer.
        /// </summary>
        public void Dispose()
        {
            _message?.Dispose();
            _message = null;
        }
    }
}
