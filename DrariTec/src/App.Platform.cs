using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using DrariTec.Utilities;
using GalaSoft.MvvmLight.Ioc;

namespace DrariTec
{
    public partial class App
    {
        /// <summary>
        /// Where the platform serves the app's web content from; set by the platform head.
        /// </summary>
        public static string BaseURL { get; set; }

        /// <summary>
        /// Certificates trusted by the person, waiting to be kept.
        /// </summary>
        public static BlockingCollection<TrustedCert> CertsQueue { get; } = new BlockingCollection<TrustedCert>();

        private static Thread s_certsKeeper;

        /// <summary>
        /// Every secure link of the process takes an error-free certificate or one the person
        /// trusted; the certificates the platform queues are kept in the trusted list (one keeper
        /// for the process, as the queue is one).
        /// </summary>
        private static void TrustCertificates()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            {
                if (errors == SslPolicyErrors.None)
                    return true;
                var trusted = SimpleIoc.Default.GetInstance<ITrustCerts>();
                lock (trusted)
                    return trusted.CertList.Any(c => c.SequenceEqual(certificate.GetRawCertData()));
            };
            if (s_certsKeeper != null)
                return;
            s_certsKeeper = new Thread(() =>
            {
                foreach (var cert in CertsQueue.GetConsumingEnumerable())
                {
                    var trusted = SimpleIoc.Default.GetInstance<ITrustCerts>();
                    lock (trusted)
                        trusted.AddTrustedCert(cert.encoded);
                }
            }) { IsBackground = true, Name = "CertsQueue" };
            s_certsKeeper.Start();
        }
    }
}
