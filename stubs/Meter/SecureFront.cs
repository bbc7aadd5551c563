// Stand-in for a meter's secure server: on the meter's port it talks TLS with a self-signed
// certificate made when it starts (as a meter presents its own), and hands each link on to the
// meter's HTTP server on a loopback port of its own.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Meter
{
    public sealed class SecureFront : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly int _innerPort;

        public SecureFront(int port, int innerPort, string serial)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _innerPort = innerPort;
            Certificate = MakeCertificate(serial);
        }

        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// A free port on 127.0.0.1 for the meter's own HTTP server.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static X509Certificate2 MakeCertificate(string serial)
        {
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest($"CN=Meter {serial}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(IPAddress.Loopback);
                names.AddDnsName("localhost");
                request.CertificateExtensions.Add(names.Build());
                using (var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
                {
                    return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
                }
            }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptAsync);
        }

        private async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => RelayAsync(client));
            }
        }

        private async Task RelayAsync(TcpClient client)
        {
            using (client)
            using (var tls = new SslStream(client.GetStream()))
            using (var inner = new TcpClient())
            {
                try
                {
                    await tls.AuthenticateAsServerAsync(Certificate).ConfigureAwait(false);
                    await inner.ConnectAsync(IPAddress.Loopback, _innerPort).ConfigureAwait(false);
                    var plain = inner.GetStream();
                    await Task.WhenAny(tls.CopyToAsync(plain), plain.CopyToAsync(tls)).ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is System.Security.Authentication.AuthenticationException)
                {
                    // the client refused the certificate or went away
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
