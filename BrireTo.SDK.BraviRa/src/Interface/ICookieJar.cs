using System.Net;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Cookies kept across requests to meters and servers.
    /// </summary>
    public interface ICookieJar
    {
        CookieContainer Container { get; }
    }
}
