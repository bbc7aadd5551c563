/*
 * Drives the app through a simulated phone screen to push a settings file to local TCP meters, and
 * checks directly how JsonSettingsFileIO reads such a file. StartWithMeters resets the container
 * and starts the app, then starts one MeterServer per model on a free loopback port and adds each
 * one through the Add New TCPIP Meter page. It waits until every row has a connected meter. The
 * tests then use the Push Settings dialog, or call PushSpartanSettings themselves, and read the
 * settings.json each server keeps under the shared temp folder. Every screen action goes through
 * Do, so the main thread settles before the next one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using DrariTec.ViewModels;
using DrariTec.Views;
using Meter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A settings file pushed to the meters of the app started as the phone starts it, and the
    /// rules by which the file is read.
    /// </summary>
    public class PushSettingsTests : IDisposable
    {
        /// <summary>
        /// The assertions expect these four values at the top level of each receiving meter's
        /// settings.json.
        /// </summary>
        private const string Settings = "{\"Summary\":{\"Settings\":{\"InstrConfig\":{\"Nickname\":\"Line 3 & 4\"},"
            + "\"WidebandConfig\":{\"ExchangeRate\":5,\"Threshold\":75.5},\"TimebandConfig\":{\"Criterion\":90}}}}";

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder. The folder
        /// is both the app's persistence folder and the parent of each meter server's folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-push-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Servers started by StartWithMeters; Dispose disposes them before it deletes the folder
        /// they write in.
        /// </summary>
        private readonly List<MeterServer> _meters = new List<MeterServer>();
        private Phone.MainThread main;
        private App app;
        private Phone.Screen screen;

        public void Dispose()
        {
            _meters.ForEach(m => m.Dispose());
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Lets queued main-thread work, such as navigation and binding updates caused by a touch,
        /// run before the test looks at the screen.
        /// </summary>
        private void Settle() => main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

        /// <summary>
        /// Every screen action goes through here, so each step sees the page the previous one
        /// produced.
        /// </summary>
        private void Do(Action touch)
        {
            touch();
            Settle();
        }

        /// <summary>
        /// The app with the stand-in meters of <paramref name="models"/> added and found; the rows'
        /// meters, in order.
        /// </summary>
        private List<DeviceItemViewModel> StartWithMeters(params string[] models)
        {
            // The MvvmLight container is static and shared by every test in the process, so
            // registrations left by an earlier test are cleared first.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            // Set before the App is constructed, so the app persists under this test's folder.
            GeneralUtilities.PersistenceFolder = _folder;
            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            screen = new Phone.Screen(app);
            Settle();

            Do(() => screen.Tap("Add New TCPIP Meter"));
            for (int i = 0; i < models.Length; i++)
            {
                // Binding to port 0 lets the system choose a free port; the listener is stopped so
                // the meter server can bind that port.
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                // Meter i gets serial 20001+i, name "Meter i" and its own folder; for example i =
                // 1 gives serial "20002", "Meter 1" and folder meter1.
                var meter = new MeterServer(port, (20001 + i).ToString(), models[i], "Meter " + i, Path.Combine(_folder, "meter" + i));
                meter.Start();
                _meters.Add(meter);
                Do(() => screen.Type("connectionType", "TCP"));
                Do(() => screen.Type("ipAddress", "127.0.0.1"));
                Do(() => screen.Type("port", port.ToString()));
                Do(() => screen.Type("name", "Meter " + i));
                Do(() => screen.Tap("add"));
            }
            // Leaves the add page, selects TCP in the settings' connection picker and returns to
            // the panel, so the app connects to the added meters.
            Do(() => screen.Back());
            Do(() => screen.Tap("Settings"));
            Do(() => screen.Pick("connectionPicker", "TCP"));
            Do(() => screen.Back());
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;
            // Waits up to 30 s until there is one row per model and every row has a meter object.
            Assert.True(main.RunUntil(() => panel.deviceItemsInternal.Count == models.Length && panel.deviceItemsInternal.All(r => r.Meter != null),
                TimeSpan.FromSeconds(30)));
            // Rows are matched by name, so the returned list follows the order of models rather
            // than the panel's order.
            return models.Select((m, i) => panel.deviceItemsInternal.Single(r => r.Name == "Meter " + i)).ToList();
        }

        private JObject MeterSettings(int meter) => JObject.Parse(File.ReadAllText(Path.Combine(_folder, "meter" + meter, "settings.json")));

        [Fact]
        public void ASettingsFilePushedFromADosimetersPageReachesEachDosimeterOfItsTypeAndIsReadBack()
        {
            // Two meters of one model and one of another; the push from Meter 0's page should
            // reach only rows 0 and 1.
            List<DeviceItemViewModel> rows = StartWithMeters("M730", "M730", "831C");
            File.WriteAllText(Path.Combine(_folder, "push.json"), Settings);
            File.WriteAllText(Path.Combine(_folder, "notes.json"), "not a settings file");

            Do(() => screen.Tap("Meter 0"));
            Do(() => screen.Tap("Push Settings"));
            var dialog = (PushSettingsDialogViewModel)Assert.IsType<PushSettingsDialogPage>(screen.Visible).BindingContext;

            // Opening a file that is not JSON must report a failed push and leave the Push button
            // disabled.
            Do(() => screen.Tap("selectFile"));
            Do(() => screen.Type("fileName", "notes.json"));
            Do(() => screen.Tap("Open"));
            Assert.StartsWith(LDStrings.Resources.Message_01547_FailedSettingPush, dialog.StatusMessage);
            Assert.False(dialog.PushButtonEnabled);

            Do(() => screen.Tap("selectFile"));
            Do(() => screen.Type("fileName", "push.json"));
            Do(() => screen.Tap("Open"));
            // A valid file opens the import dialog with exactly one item, which is then selected
            // and imported.
            Assert.IsType<ImportSettingsDialogPage>(screen.Visible);
            Assert.Contains(screen.Render(), line => line.Contains("item 0: Spartan3"));
            Assert.DoesNotContain(screen.Render(), line => line.Contains("item 1"));
            Do(() => screen.Toggle("item 0 / selected"));
            Do(() => screen.Tap("import"));

            // The dialog offers the two M730 meters in row order, leaves out the 831C, and
            // preselects both.
            Assert.Equal(new[] { rows[0].Meter, rows[1].Meter }, dialog.LocalMeters.Select(m => (object)m.Meter));
            Assert.All(dialog.LocalMeters, m => Assert.True(m.Selected));
            Do(() => screen.Tap("push"));
            Assert.True(main.RunUntil(() => dialog.StatusMessage == LDStrings.Resources.PushSettingsSucceededString, TimeSpan.FromSeconds(20)));
            // Each status carries the meter's serial; for example, Meter 0 shows "20001 Settings
            // Push Complete".
            Assert.All(dialog.LocalMeters, m => Assert.Equal(m.Meter.SerialNumber + " Settings Push Complete", m.Status));

            for (int i = 0; i < 2; i++)
            {
                JObject kept = MeterSettings(i);
                // The server of each M730 kept all four values, and the app reads the new nickname
                // back from the meter.
                Assert.Equal(("Line 3 & 4", 5, 75.5, 90), ((string)kept["Nickname"], (int)kept["ExchangeRate"], (double)kept["Threshold"], (int)kept["Criterion"]));
                JObject read = ((ISpartanMeterViewModel)rows[i].Meter).GetSettingsObject().Result;
                Assert.Equal("Line 3 & 4", (string)read["Nickname"]);
            }
            // The 831C's server never received a settings file.
            Assert.False(File.Exists(Path.Combine(_folder, "meter2", "settings.json")));

            Do(() => screen.Tap("selectFile"));
            Do(() => screen.Type("fileName", "push.json"));
            Do(() => screen.Tap("Open"));
            Do(() => screen.Toggle("item 0 / selected"));
            Do(() => screen.Tap("import"));
            // The file is spoiled after it is imported, so this push fails only if it reads the
            // file again when it starts.
            File.WriteAllText(Path.Combine(_folder, "push.json"), "not a settings file");
            Do(() => screen.Tap("push"));
            // The message is set before the button, on the push's own thread.
            Assert.True(main.RunUntil(() => dialog.StatusMessage.StartsWith(LDStrings.Resources.Message_01547_FailedSettingPush)
                && dialog.CancelCloseButtonText == LDStrings.Resources.Close_Word, TimeSpan.FromSeconds(20)));
        }

        [Fact]
        public void ACancelStopsThePushOfTheMetersNotYetBegun()
        {
            // Calls the pusher directly to control exactly when the cancel happens.
            List<ISpartanMeterViewModel> meters = StartWithMeters("M730", "M730").Select(r => (ISpartanMeterViewModel)r.Meter).ToList();
            string file = Path.Combine(_folder, "push.json");
            File.WriteAllText(file, Settings);
            var settingsFile = new JsonSettingsFileIO(_folder, "Settings", "jset").GetFileContentsFromPath(file);
            var pusher = new PushSpartanSettings();
            var reached = new List<ISpartanMeterViewModel>();
            // Each message records the meter being pushed; the first success sets CancelPush, so
            // the cancel arrives once Meter 0 is done.
            pusher.SendMessage += (push, e) =>
            {
                reached.Add(push.Current);
                if (e.Success)
                {
                    push.CancelPush = true;
                }
            };

            Task<bool> pushTask = pusher.PushSpartanSettingsAsync(meters, settingsFile, false);
            // The main thread is pumped while waiting, in case the push posts work to it.
            Assert.True(main.RunUntil(() => pushTask.IsCompleted, TimeSpan.FromSeconds(20)));
            Assert.False(pushTask.Result);

            // A cancelled push returns false and reports the send-cancelled code, and Meter 1 is
            // never reported.
            Assert.Equal((int)SdSend.SDSEND_SEND_CANCELLED, pusher.ExceptionCode);
            Assert.DoesNotContain(meters[1], reached);
            Assert.Equal("Line 3 & 4", (string)meters[0].GetSettingsObject().Result["Nickname"]);
            // Meter 0 has the pushed nickname, while Meter 1 keeps "Meter 1", the name its server
            // was started with.
            Assert.Equal("Meter 1", (string)meters[1].GetSettingsObject().Result["Nickname"]);
        }

        /// <summary>
        /// A full file with extra keys, a file rooted at Settings, and a bare InstrConfig all
        /// reduce to Summary.Settings.InstrConfig; Other and Version are dropped.
        /// </summary>
        [Theory]
        [InlineData("{\"Summary\":{\"Settings\":{\"InstrConfig\":{\"A\":1}},\"Other\":2},\"Version\":3}")]
        [InlineData("{\"Settings\":{\"InstrConfig\":{\"A\":1}},\"Version\":3}")]
        [InlineData("{\"InstrConfig\":{\"A\":1}}")]
        public void ASettingsFileIsReadWithItsSettingsAloneUnderSummary(string contents)
        {
            Directory.CreateDirectory(_folder);
            string file = Path.Combine(_folder, "a.json");
            File.WriteAllText(file, contents);
            var reader = new JsonSettingsFileIO(_folder, "Settings", "jset");

            reader.GetFileContentsFromPath(file).PruneFileForFreeStandingClassicSettingsPathAsync().Wait();

            Assert.True(JToken.DeepEquals(JObject.Parse("{\"Summary\":{\"Settings\":{\"InstrConfig\":{\"A\":1}}}}"), JObject.Parse(reader.FileContents)));
            // Reading the pruned file's path returns the pruned text, while any other path returns
            // its own contents.
            Assert.Equal(reader.FileContents, reader.ReadStringAsync(file).Result);
            string other = Path.Combine(_folder, "b.json");
            File.WriteAllText(other, "{}");
            Assert.Equal("{}", reader.ReadStringAsync(other).Result);
        }

        [Fact]
        public void AFileThatIsNoJsonObjectIsRefusedAndAMissingOneHasNoContents()
        {
            Directory.CreateDirectory(_folder);
            string file = Path.Combine(_folder, "a.json");
            var reader = new JsonSettingsFileIO(_folder, "Settings", "jset");
            foreach (string contents in new[] { "not settings", "[1, 2]" })
            {
                File.WriteAllText(file, contents);
                // Wait wraps the failure in an AggregateException. "[1, 2]" is valid JSON but not
                // an object, and is refused with a JsonException just like plain text.
                var refused = Assert.ThrowsAny<AggregateException>(() => reader.GetFileContentsFromPath(file).PruneFileForFreeStandingClassicSettingsPathAsync().Wait());
                Assert.IsAssignableFrom<JsonException>(refused.InnerException);
            }

            // A path where no file exists raises nothing and leaves FileContents null.
            reader.GetFileContentsFromPath(Path.Combine(_folder, "none.json")).PruneFileForFreeStandingClassicSettingsPathAsync().Wait();
            Assert.Null(reader.FileContents);
        }
    }
}
