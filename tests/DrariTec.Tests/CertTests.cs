/*
 * Starts the App as the other tests do, then checks how meters' certificates are trusted and kept.
 * A secure MeterServer is identified as LDApp only after its certificate goes through
 * App.CertsQueue into ITrustCerts. A second secure meter, whose certificate was never queued,
 * stays Unknown. A meter added at the default secure port is kept with TLS. TrustedCerts persists
 * both an add and a clear, as a fresh instance reads back.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using DrariTec.Utilities;
using GalaSoft.MvvmLight.Ioc;
using Meter;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// Meters' own certificates, trusted by the person and kept by the app.
    /// </summary>
    public class CertTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-certs-" + Guid.NewGuid().ToString("N"));
        private readonly Phone.MainThread main;
        private readonly App app;

        public CertTests()
        {
            SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;
            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
        }

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Serial is used as the meter's serial, its name and its folder; secure: true makes the
        /// server present its certificate.
        /// </summary>
        private MeterServer SecureMeter(string serial)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var meter = new MeterServer(port, serial, "M730", serial, Path.Combine(_folder, serial), secure: true);
            meter.Start();
            return meter;
        }

        /// <summary>
        /// What the app asks, as the phone's main thread runs it.
        /// </summary>
        private T OnThePhone<T>(Task<T> task)
        {
            // The task was already started by the caller; the main loop runs until it completes,
            // with a 10 s limit. Result wraps any failure in an AggregateException.
            Assert.True(main.RunUntil(() => task.IsCompleted, TimeSpan.FromSeconds(10)));
            return task.Result;
        }

        [Fact]
        public void AMetersCertificateIsTakenOnceTheUserTrustedItAndAnotherIsRefused()
        {
            using (var trustedMeter = SecureMeter("20001"))
            using (var otherMeter = SecureMeter("20002"))
            {
                var query = SimpleIoc.Default.GetInstance<IDeviceInfoQueryService>();
                // Before any trust, the secure meter's type cannot be learned.
                Assert.Equal(MeterType.Unknown, OnThePhone(query.GetMeterType(true, $"127.0.0.1:{trustedMeter.Port}")));

                App.CertsQueue.Add(new TrustedCert { Domain = "127.0.0.1", encoded = trustedMeter.Certificate.RawData });
                var trusted = SimpleIoc.Default.GetInstance<ITrustCerts>();
                // Queued certificates reach ITrustCerts asynchronously, so the test waits up to 5
                // s for the list to fill.
                main.RunUntil(() => trusted.CertList.Count > 0, TimeSpan.FromSeconds(5));

                Assert.Equal(MeterType.LDApp, OnThePhone(query.GetMeterType(true, $"127.0.0.1:{trustedMeter.Port}")));
                Assert.Equal(MeterType.Unknown, OnThePhone(query.GetMeterType(true, $"127.0.0.1:{otherMeter.Port}")));
                // A fresh TrustedCerts reads one certificate, so the trusted one was persisted and
                // the refused one was not.
                Assert.Single(new TrustedCerts().CertList);
            }
        }

        [Fact]
        public void AMeterAddedAtTheSecurePortIsKeptAsSecure()
        {
            var screen = new Phone.Screen(app);
            screen.Tap("Add New TCPIP Meter");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            screen.Type("connectionType", "TCP");
            screen.Type("ipAddress", "127.0.0.1");
            screen.Type("port", KnownMeterEntry.DefaultSecureTcpPort.ToString());
            screen.Tap("add");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

            var entry = Assert.Single(SimpleIoc.Default.GetInstance<KnownMeterManager>().Items);
            // Only the port marks the entry as secure; no other input differs from a plain add.
            Assert.Equal(Security.Tls, entry.Security);
        }

        [Fact]
        public void AClearedTrustedListIsKeptEmpty()
        {
            var certs = new TrustedCerts();
            certs.AddTrustedCert(new byte[] { 1, 2, 3 });
            // A new instance sees the added bytes, so the add was persisted at once.
            Assert.Single(new TrustedCerts().CertList);

            certs.ClearCerts();
            // The clear is persisted too: a fresh instance starts empty.
            Assert.Empty(new TrustedCerts().CertList);
        }
    }
}
