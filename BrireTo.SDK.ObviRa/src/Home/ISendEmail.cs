using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.ObviRa.Home
{
    /// <summary>
    /// Sends a report by e-mail. The info holds "language", "subject" and the report as "data".
    /// </summary>
    public interface ISendEmail
    {
        void SendEmailWithAttachment(JObject info);
    }
}
