/*
 * Checks the mail the app builds when the chart page's web view posts a send-with-attachment
 * report. The constructor starts the app as the phone does, navigates to the chart view, takes the
 * ChartPage's web view out of the tabbed main page and clears the messaging outbox. After that,
 * each test finds only the mail that its own posted report produced. The two tests differ only in
 * whether the geolocator has a last known position.
 */
using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Utilities;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Messaging;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A report mailed from the chart page's web view, as its script posts it.
    /// </summary>
    public class EmailTests
    {
        private readonly Phone.MainThread main;
        private readonly HybridWebView webView;

        public EmailTests()
        {
            SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = Path.Combine(Path.GetTempPath(), "draritec-email-" + Guid.NewGuid().ToString("N"));
            var app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            // The navigation service shows the chart in the current tab, and the page is then
            // found as the top page of that tab's NavigationPage.
            SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(ViewData.ViewNames.VwChart);
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            var navigation = (NavigationPage)((TabbedPage)app.MainPage).CurrentPage;
            webView = Assert.IsType<ChartPage>(navigation.CurrentPage).WebViewControl;
            // The outbox is cleared after start-up so that Assert.Single counts only the mail from
            // the test's own report.
            MessagingPlugin.EmailMessenger.Outbox.Clear();
        }

        /// <summary>
        /// The message field picks the send-with-attachment action, subject becomes the mail's
        /// subject, and the data object goes into the body.
        /// </summary>
        private const string Report = "{\"message\":\"" + Messages.SendEmailWithAttachment + "\",\"language\":\"en\",\"subject\":\"Report 10042\",\"data\":{\"LAeq\":65.2}}";

        [Fact]
        public void APostedReportIsMailedWithItsDataAndThePhonesLocation()
        {
            CrossGeolocator.Current.LastKnown = new Position(47.376887, 8.541694);

            webView.InvokeAction(Report);
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

            var mail = Assert.Single(MessagingPlugin.EmailMessenger.Outbox);
            Assert.Equal("Report 10042", mail.Subject);
            // The data appears in the body with a space after the key's colon, so the match text
            // must keep that space.
            Assert.Contains("\"LAeq\": 65.2", mail.Body);
            Assert.Contains("Location: 47.376887; 8.541694", mail.Body);
        }

        [Fact]
        public void WithoutALocationFixTheReportIsMailedWithoutIt()
        {
            // With no last known position the body gets no location line at all, not an empty one.
            CrossGeolocator.Current.LastKnown = null;

            webView.InvokeAction(Report);
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

            var mail = Assert.Single(MessagingPlugin.EmailMessenger.Outbox);
            Assert.Equal("Report 10042", mail.Subject);
            Assert.DoesNotContain("Location", mail.Body);
        }
    }
}
