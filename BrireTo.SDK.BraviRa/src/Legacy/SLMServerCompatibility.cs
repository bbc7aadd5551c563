using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Legacy
{
    /// <summary>
    /// Whether the SLM servers of the meters can still be talked to securely: the certificate the
    /// last secure link presented is checked for its validity period.
    /// </summary>
    public static class SLMServerCompatibility
    {
        private static readonly object s_sync = new object();
        private static X509Certificate2 s_lastCertificate;

        /// <summary>
        /// Records the certificate a meter's server presented.
        /// </summary>
        public static void Record(X509Certificate certificate)
        {
            if (certificate == null)
            {
                return;
            }
            lock (s_sync)
            {
                s_lastCertificate = new X509Certificate2(certificate);
            }
        }

        /// <summary>
        /// Whether a secure link to a meter takes the certificate its server presented, which is
        /// recorded: an error-free one, or one that the process-wide callback (ServicePointManager,
        /// set by the app) accepts.
        /// </summary>
        public static bool Accept(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
            Record(certificate);
            return errors == SslPolicyErrors.None
                || (ServicePointManager.ServerCertificateValidationCallback?.Invoke(request, certificate, chain, errors) ?? false);
        }

        /// <summary>
        /// (true, text) when the last certificate seen is valid now, or none was seen;
        /// (false, text) when it has expired or is not valid yet. The text says which.
        /// </summary>
        public static Task<(bool, string)> TestResult()
        {
            X509Certificate2 certificate;
            lock (s_sync)
            {
                certificate = s_lastCertificate;
            }
            if (certificate == null)
            {
                return Task.FromResult((true, "No server certificate seen"));
            }
            DateTime now = DateTime.Now;
            if (now > certificate.NotAfter)
            {
                return Task.FromResult((false, $"Server certificate {certificate.Subject} expired on {certificate.NotAfter:d}"));
            }
            if (now < certificate.NotBefore)
            {
                return Task.FromResult((false, $"Server certificate {certificate.Subject} is not valid before {certificate.NotBefore:d}"));
            }
            return Task.FromResult((true, $"Server certificate {certificate.Subject} valid until {certificate.NotAfter:d}"));
        }
    }
}
