using System;
using System.IO;
using System.Linq;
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
    public class StartTests
    {
        [Fact]
        public void StartsOnTheMainPageBoundToTheDevicePanelAndLeadsToSettingsAndBack()
        {
            var main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = Path.Combine(Path.GetTempPath(), "draritec-start-" + Guid.NewGuid().ToString("N"));

            var app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

            var mainPage = Assert.IsType<MainPage>(app.MainPage);
            Assert.IsType<DevicePanelViewModelMobile>(mainPage.BindingContext);
            var navigation = Assert.IsType<NavigationPage>(mainPage.CurrentPage);

            var screen = new Phone.Screen(app);
            screen.Tap("Settings");
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            var settings = Assert.IsType<SettingsPage>(navigation.CurrentPage);
            Assert.Same(mainPage.BindingContext, settings.BindingContext);
            Assert.Contains(screen.Render(), line => line.Contains("switch: onlyActiveMeters off"));

            screen.Back();
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            Assert.Equal("Meters", navigation.CurrentPage.Title);
            Assert.Throws<InvalidOperationException>(() => screen.Tap("no such button"));
        }
    }
}
