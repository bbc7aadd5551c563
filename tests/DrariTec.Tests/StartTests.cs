/*
 * Starts the App through the Phone helpers and checks the result from the screen and the bound
 * view model. The constructor runs before each fact and gives it new IoC registrations, a new
 * persistence folder and a started app. Each fact then taps, picks, toggles or goes back, and
 * pumps the main thread until idle before it asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using DrariTec.ViewModels;
using DrariTec.Views;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// The app started as the phone stand-in starts it.
    /// </summary>
    [Collection("Phone")]
    public class StartTests
    {
        private readonly Phone.MainThread main;
        private readonly App app;

        public StartTests()
        {
            // Reset must come before Register; otherwise the registrations left by the previous
            // test would still be in the shared default container.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            // This is set before the App is built, so the app stores its data in a folder that no
            // other test uses.
            GeneralUtilities.PersistenceFolder = Path.Combine(Path.GetTempPath(), "draritec-start-" + Guid.NewGuid().ToString("N"));

            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            // Pumping here lets the work queued by the start finish before a fact reads MainPage.
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void StartsOnTheMainPageBoundToTheDevicePanelAndLeadsToSettingsAndBack()
        {

            var mainPage = Assert.IsType<MainPage>(app.MainPage);
            Assert.IsType<DevicePanelViewModelMobile>(mainPage.BindingContext);
            var navigation = Assert.IsType<NavigationPage>(mainPage.CurrentPage);

            var screen = new Phone.Screen(app);
            screen.Tap("Settings");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            var settings = Assert.IsType<SettingsPage>(navigation.CurrentPage);
            Assert.Same(mainPage.BindingContext, settings.BindingContext);
            // The settings switch starts off; the second fact depends on this when it toggles the
            // switch on.
            Assert.Contains(screen.Render(), line => line.Contains("switch: onlyActiveMeters off"));

            screen.Back();
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            Assert.Equal("Meters", navigation.CurrentPage.Title);
            // Tapping text that matches no button throws rather than passing silently.
            Assert.Throws<InvalidOperationException>(() => screen.Tap("no such button"));
        }

        [Fact]
        public void SettingsAddATcpConnectionAndOnlyActiveMetersClearsTheOnesNotFound()
        {
            var screen = new Phone.Screen(app);
            screen.Tap("Settings");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;

            screen.Pick("connectionPicker", "TCP");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            screen.Pick("connectionPicker", "TCP");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            // Each pick of TCP adds one more connection, numbered in order.
            Assert.Equal(new[] { "TCP 1", "TCP 2" }, panel.DevicesList.Select(d => d.Name));
            // The rendered list counts from zero, so the second connection is item 1.
            Assert.Contains(screen.Render(), line => line.Contains("item 1: TCP 2"));

            // No meter answers on this machine, so both monitors are inactive.
            screen.Toggle("onlyActiveMeters");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            Assert.True(panel.UseOnlyActiveMetersMode);
            Assert.Empty(panel.DevicesList);
        }

        [Fact]
        public void TheOptionsFileChangedOutsideIsReadAgainAlsoAfterAReadOfItHalfWritten()
        {
            var options = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IPersistenceManager>();
            // SetValue writes Options.json, and the next lines read that file back as the text to
            // edit.
            options.SetValue("7:15", OptionKey.TriggerTime);
            var file = Path.Combine(GeneralUtilities.PersistenceFolder, "Options.json");
            var text = File.ReadAllText(file);

            // The half-written file and the 2.5-second wait come first; the fact then checks that
            // the full rewrite is still read back within five seconds.
            File.WriteAllText(file, text.Substring(0, text.Length / 2));
            Thread.Sleep(2500);
            File.WriteAllText(file, text.Replace("7:15", "6:45"));
            Assert.True(SpinWait.SpinUntil(() => options.TriggerTime == "6:45", TimeSpan.FromSeconds(5)));
        }
    }
}
