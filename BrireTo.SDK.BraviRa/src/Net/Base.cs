using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Net
{
    /// <summary>
    /// HTTP client of one host: a meter's web server, or (with no host) the download server.
    /// Requests block until answered or for at most ten seconds.
    /// </summary>
    public class Base
    {
        /// <summary>
        /// The download server that knows every meter serial number.
        /// </summary>
        public const string DefaultHost = "https://downloads.example";

        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static readonly Regex s_title = new Regex(@"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public Base(string host)
        {
            Host = string.IsNullOrWhiteSpace(host) ? DefaultHost : host.Trim().TrimEnd('/');
            if (!Host.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !Host.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Host = "http://" + Host;
            }
        }

        /// <summary>
        /// Base address requests go to, with its scheme.
        /// </summary>
        public string Host { get; }

        /// <summary>
        /// The host's start page; <see cref="HttpResponse.ResponseData"/> is the page title (the
        /// text of the browser tab), or the whole page when it has none.
        /// </summary>
        public HttpResponse GetTabHeaderResponse()
        {
            HttpResponse page = Get("/");
            if (page.AcceptData == null)
            {
                return page;
            }
            page.Dispose();
            Match title = s_title.Match(page.AcceptData);
            return new HttpResponse(null, page.Status, page.AcceptData, title.Success ? title.Groups[1].Value.Trim() : page.AcceptData);
        }

        /// <summary>
        /// What the server knows of the meter type of <paramref name="serialNumber"/>.
        /// </summary>
        public HttpResponse GetMeterTypeResponse(string serialNumber)
        {
            return Get("/api/meters/" + Uri.EscapeDataString(serialNumber ?? string.Empty) + "/type");
        }

        private HttpResponse Get(string path)
        {
            try
            {
                HttpResponseMessage reply = Task.Run(() => s_client.GetAsync(Host + path)).GetAwaiter().GetResult();
                string body = Task.Run(() => reply.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                return new HttpResponse(reply, HttpResponse.StatusOf(reply.StatusCode), body, body);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                return new HttpResponse(null, HttpResponseStatus.Unreachable, null, null);
            }
        }
    }
}
