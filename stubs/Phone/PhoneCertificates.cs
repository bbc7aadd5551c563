// Stand-in for the platform's question about a server certificate that the system does not trust
// (the iOS head's navigation delegate asks with an alert): when the app refuses a secure link's
// certificate, the phone asks the person once for it in this run with a dialog ("Trust this
// Certificate", No! / Yes!); yes queues it in App.CertsQueue, for the app to keep and take the
// next time.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using DrariTec;
using DrariTec.Utilities;
using Xamarin.Forms;

namespace Phone
{
    public static class PhoneCertificates
    {
        /// <summary>
        /// Asks about the certificates that the app's own check (set at its start) refuses.
        /// </summary>
        public static void Ask(Application app, MainThread main)
        {
            var appCheck = ServicePointManager.ServerCertificateValidationCallback;
            var asked = new HashSet<string>();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            {
                if (appCheck == null ? errors == SslPolicyErrors.None : appCheck(sender, certificate, chain, errors))
                    return true;
                var encoded = certificate.GetRawCertData();
                lock (asked)
                {
                    if (!asked.Add(Convert.ToBase64String(encoded)))
                        return false;
                }
                var host = (sender as HttpRequestMessage)?.RequestUri.Host ?? (sender as WebRequest)?.RequestUri.Host;
                var subject = certificate.Subject;
                main.Post(() => Show(app, host, subject, encoded));
                return false;
            };
        }

        private static void Show(Application app, string host, string subject, byte[] encoded)
        {
            var no = new Button { Text = "No!" };
            var yes = new Button { Text = "Yes!" };
            no.Clicked += (sender, e) => app.MainPage.Navigation.PopModalAsync();
            yes.Clicked += (sender, e) =>
            {
                App.CertsQueue.Add(new TrustedCert { Domain = host, encoded = encoded });
                app.MainPage.Navigation.PopModalAsync();
            };
            var page = new ContentPage
            {
                Title = "Trust this Certificate",
                Content = new StackLayout { Children = { new Label { Text = "Certificate info: " + subject }, no, yes } },
            };
            app.MainPage.Navigation.PushModalAsync(page);
        }
    }
}
