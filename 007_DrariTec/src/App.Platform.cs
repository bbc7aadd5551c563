using System.Collections.Concurrent;
using DrariTec.Utilities;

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
    }
}
