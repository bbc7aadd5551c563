/*
 * Drives the app's dialogs through the screen helper after starting the app the way the phone
 * does. Each test object clears the shared MvvmLight container, brings up the main thread,
 * registers the phone services and points persistence at a fresh temporary folder, and only then
 * creates the App and sends it the start event. Every touch goes through Do, which pumps the main
 * thread until it is idle so that the next assertion sees a settled screen. The Phone collection
 * keeps xUnit from running these tests in parallel with the other tests of that collection, which
 * share the same static container.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor;
using DrariTec.ViewModels;
using DrariTec.Views;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// The dialogs of the app started as the phone stand-in starts it, answered on its screen.
    /// </summary>
    [Collection("Phone")]
    public class DialogTests
    {
        private readonly Phone.MainThread main;
        private readonly App app;
        private readonly Phone.Screen screen;

        public DialogTests()
        {
            // SimpleIoc.Default is static, so it is cleared first; otherwise registrations left by
            // an earlier test would still be found.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            // A new folder for each test object keeps the connections and settings saved by one
            // test from being read by the next.
            GeneralUtilities.PersistenceFolder = Path.Combine(Path.GetTempPath(), "draritec-dialog-" + Guid.NewGuid().ToString("N"));

            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            screen = new Phone.Screen(app);
            Settle();
        }

        /// <summary>
        /// Lets queued main-thread work run out before the next assertion, with a bound so that a
        /// page that never settles cannot hang the test.
        /// </summary>
        private void Settle() => main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

        private void Do(Action touch)
        {
            touch();
            Settle();
        }

        [Fact]
        public void RenameAConnectionFromTheSettingsListTakesTheNameGivenAndKeepsItOnCancelOrEmpty()
        {
            Do(() => screen.Tap("Settings"));
            Do(() => screen.Pick("connectionPicker", "TCP"));
            // The binding context of the settings page is the panel that owns the devices list, so
            // a rename can be checked on the model as well as on screen.
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;

            Do(() => screen.Tap("TCP 1 / rename"));
            Assert.IsType<RenameDialogPage>(screen.Visible);
            Assert.Contains(screen.Render(), line => line.Contains("entry: newName = \"TCP 1\""));
            Do(() => screen.Type("newName", "Kitchen"));
            Do(() => screen.Tap("OK"));
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.Equal("Kitchen", panel.DevicesList.Single().Name);
            Assert.Contains(screen.Render(), line => line.Contains("item 0: Kitchen"));

            Do(() => screen.Tap("Kitchen / rename"));
            Do(() => screen.Type("newName", "Hall"));
            Do(() => screen.Tap("Cancel"));
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.Equal("Kitchen", panel.DevicesList.Single().Name);

            // An empty name can't be taken: OK stays disabled and the dialog open.
            Do(() => screen.Tap("item 0 / rename"));
            Do(() => screen.Type("newName", ""));
            Do(() => screen.Tap("OK"));
            Assert.IsType<RenameDialogPage>(screen.Visible);
            // The render line must match exactly, indentation included, so the disabled marker is
            // checked on the OK button itself.
            Assert.Contains(screen.Render(), line => line == "  button: OK (disabled)");
            Do(() => screen.Tap("Cancel"));
            Assert.Equal("Kitchen", panel.DevicesList.Single().Name);
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void AMessageDialogOfTheAppsDialogServiceShowsItsButtonsAndEndsWithTheOneTapped()
        {
            var dialog = new MessageDialogViewModel { Title = "Meter", Message = "Forget the meter?", Button = LDMessageBoxButton.YesNo };
            Task<LDMessageBoxResult> answer = null;
            Do(() => answer = Sys.DialogService.ShowMessageDialog(dialog));

            Assert.Equal(new[] { "page: MessageDialogPage \"Meter\"", "  label: Forget the meter?", "  button: Yes", "  button: No" }, screen.Render());
            // The dialog service hands back the answer as a task, and that task is still pending
            // while the page is shown.
            Assert.False(answer.IsCompleted);

            Do(() => screen.Tap("No"));
            // The test pumps the main thread until the task completes instead of waiting on Result
            // at once, so the dialog's closing work can run; the 5 s bound fails the test if the
            // task never ends.
            Assert.True(main.RunUntil(() => answer.IsCompleted, TimeSpan.FromSeconds(5)));
            Assert.Equal(LDMessageBoxResult.No, answer.Result);
            // The page may be popped after the answer is set, so the thread is settled again
            // before the modal stack is checked.
            Settle();
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }
    }
}
