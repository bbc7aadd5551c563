/*
 * Drives the whole app through the Phone helpers against a local MeterServer that serves files
 * from its own folder. The constructor starts the server on a free port and starts the app. It
 * then adds the TCP meter through the UI and returns to the main page, so every test begins from
 * one saved connection. OpenMeterPage turns on TCP monitoring, waits until the row has a meter
 * model and opens its page. Tests then act through the screen and check both the rendered text and
 * the server's own replies. Phone storage and meter files live in separate subfolders of one
 * temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Binding;
using BrireTo.SDK.ObviRa.Entities;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.ObviRa.Repository;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using DrariTec.Views;
using Meter;
using Newtonsoft.Json.Linq;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A stand-in M730 found by the app started as the phone starts it: its row opens its page,
    /// which shows its status, runs and stops it, and leads to its files.
    /// </summary>
    public class MeterPageTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-page-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;
        private readonly MeterServer _meter;
        private Phone.MainThread main;
        private App app;
        private Phone.Screen screen;

        public MeterPageTests()
        {
            // Binding port 0 lets the system pick a free port. The listener is stopped at once so
            // the meter server can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Serial "10042" is also the prefix of every file the server records, as in
            // 10042_0001.bin.
            _meter = new MeterServer(_port, "10042", "M730", "Meter A", Path.Combine(_folder, "meter"));
            // Started off the phone's main thread, so it serves while a test waits for it.
            Task.Run(_meter.Start).Wait();
            // The app's storage sits beside the meter's folder, so the tests can compare a
            // downloaded copy with the meter's own file.
            GeneralUtilities.PersistenceFolder = Path.Combine(_folder, "phone");
            Start();
            // Adds the one TCP connection the tests rely on: OpenMeterPage expects exactly one
            // device row.
            screen.Tap("Add New TCPIP Meter");
            Idle();
            screen.Type("connectionType", "TCP");
            screen.Type("ipAddress", "127.0.0.1");
            screen.Type("port", _port.ToString());
            screen.Type("name", "Meter A");
            screen.Tap("add");
            Idle();
            screen.Back();
            Idle();
        }

        public void Dispose()
        {
            // The panel's connections are removed before the server is disposed and the folder
            // deleted.
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;
            foreach (var connection in panel.DevicesList.ToList())
                panel.DevicesList.Remove(connection);
            _meter.Dispose();
            Directory.Delete(_folder, true);
        }

        private void Start()
        {
            // Resetting the container lets Start run a second time in one test, as the restart in
            // the download test does, with fresh services.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            app = new App();
            // The app is started through the same lifecycle call the phone would make, after its
            // services are registered.
            Phone.Program.Lifecycle(app, "SendStart");
            screen = new Phone.Screen(app);
            Idle();
        }

        /// <summary>
        /// Runs queued main-thread work within the two time limits, shows the front page, then runs
        /// again so work queued by showing that page also finishes.
        /// </summary>
        private void Idle()
        {
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            screen.ShowFront();
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Polls the rendered lines for up to 15 seconds and returns false on timeout, so callers
        /// wrap it in Assert.True.
        /// </summary>
        private bool Shows(string text) =>
            main.RunUntil(() => screen.Render().Any(line => line.Contains(text)), TimeSpan.FromSeconds(15));

        private void Tap(string what)
        {
            screen.Tap(what);
            Idle();
        }

        /// <summary>
        /// Adds a TCP connection, waits until it finds the meter and taps the meter's row.
        /// </summary>
        private DosimeterPage OpenMeterPage()
        {
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;
            Tap("Settings");
            // Picking TCP starts the search; the row only has a meter model once the server has
            // answered, which can take up to 20 seconds.
            screen.Pick("connectionPicker", "TCP");
            screen.Back();
            Idle();
            var row = Assert.Single(panel.deviceItemsInternal);
            Assert.True(main.RunUntil(() => (row.Meter as MeterViewModelBase)?.Model != null, TimeSpan.FromSeconds(20)));
            Tap("Meter A | found");
            // The meter's page is the current page of the navigation page inside the main page.
            return Assert.IsType<DosimeterPage>(((NavigationPage)((MainPage)app.MainPage).CurrentPage).CurrentPage);
        }

        /// <summary>
        /// Asks the stand-in itself, off the phone's main thread.
        /// </summary>
        private JObject AskMeter(string function)
        {
            using (var http = new HttpClient())
                return JObject.Parse(Task.Run(() => http.GetStringAsync($"http://127.0.0.1:{_port}/sdk/{function}")).GetAwaiter().GetResult());
        }

        /// <summary>
        /// A run of the meter that leaves a file on it.
        /// </summary>
        private void RecordARun()
        {
            // Each Run and Stop pair adds one numbered file: 10042_0001.bin first, then
            // 10042_0002.bin.
            AskMeter("Run");
            AskMeter("Stop");
        }

        /// <summary>
        /// Expected sizes are read from the meter's own files, so the asserted text matches
        /// whatever the server wrote.
        /// </summary>
        private long Size(string file) => new FileInfo(Path.Combine(_folder, "meter", file)).Length;

        /// <summary>
        /// Runs an async job on the thread pool and blocks for its result.
        /// </summary>
        private static T Wait<T>(Func<Task<T>> job) => Task.Run(job).GetAwaiter().GetResult();

        [Fact]
        public void TheRowOpensTheMetersPageWhichFollowsItsStatus()
        {
            var page = OpenMeterPage();
            var meter = Assert.IsType<M730MeterViewModel>(page.BindingContext);
            Assert.True(Shows("Firmware: 2.0.0"));
            Assert.True(Shows("Connected: True"));
            Assert.Contains(screen.Render(), line => line.Contains("Run state: Stop"));
            Assert.True(meter.Initialization.IsCompleted);

            AskMeter("Run");
            Assert.True(Shows("Run state: Running"));

            // A meter that no longer answers is no longer connected.
            _meter.Dispose();
            Assert.True(Shows("Connected: False"));

            // Off the page its status is no longer followed.
            screen.Back();
            Idle();
            // DoStatusUpdate is checked once the page has been left and the app is idle.
            Assert.False(meter.DoStatusUpdate);
        }

        [Fact]
        public void RunAndStopReachTheMeterAndThePageShowsTheNewState()
        {
            OpenMeterPage();
            Assert.True(Shows("Files: 0"));

            // Stop on a stopped meter, and Run on a running one, leave it as it is.
            Tap("Stop");
            // RunUntil returns false when the condition never holds within 3 seconds, so this
            // shows Stop did not start a run.
            Assert.False(main.RunUntil(() => screen.Render().Any(line => line.Contains("Run state: Running")), TimeSpan.FromSeconds(3)));
            var status = AskMeter("GetStatus");
            Assert.Equal(("Stop", 0), ((string)status["run_state"], (int)status["file_count"]));

            Tap("Run");
            Assert.True(Shows("Run state: Running"));
            Tap("Run");
            // Likewise, a second Run must not turn the state to Stop.
            Assert.False(main.RunUntil(() => screen.Render().Any(line => line.Contains("Run state: Stop")), TimeSpan.FromSeconds(3)));
            Assert.Equal("Running", (string)(AskMeter("GetStatus"))["run_state"]);

            Tap("Stop");
            Assert.True(Shows("Run state: Stop"));
            // Only the Stop that ends a run records a file, so the count goes from 0 to 1.
            Assert.True(Shows("Files: 1"));
            Assert.Equal("Stop", (string)(AskMeter("GetStatus"))["run_state"]);
            screen.Back();
            Idle();
        }

        [Fact]
        public void TheFilesPageListsTheMetersFilesAndCountsThoseToDownload()
        {
            RecordARun();
            RecordARun();
            var meter = (MeterViewModelBase)OpenMeterPage().BindingContext;
            Tap("Files");

            var files = Assert.IsType<FileManagerViewModel>(((NavigationPage)((MainPage)app.MainPage).CurrentPage).CurrentPage.BindingContext);
            // The files page works on the same view model the meter page was bound to.
            Assert.Same(meter, files.Target);
            // Newest files come first: after two runs, item 0 is 10042_0002.bin and item 1 is
            // 10042_0001.bin, and neither is downloaded yet.
            Assert.True(Shows($"item 1: 10042_0001.bin | {Size("10042_0001.bin")} bytes | downloaded: False"));
            Assert.Contains(screen.Render(), line => line.Contains("item 0: 10042_0002.bin"));
            Assert.Contains(screen.Render(), line => line.Contains("To download: 2"));
            Assert.Equal(2, files.FileCount);
            Assert.True(files.HasMeter);
        }

        [Fact]
        public void ADownloadShowsItsProgressKeepsTheFileAndRecordsItAndStaysDownloadedAfterARestart()
        {
            RecordARun();
            OpenMeterPage();
            Tap("Files");
            Assert.True(Shows("item 0: 10042_0001.bin"));

            Tap("item 0");
            Tap("Download");
            // The file downloaded opens on the open-files page, over the files page.
            Assert.True(Shows("page: OpenFilesPage"));
            screen.Back();
            Idle();
            // The progress line ends with both counts equal to the file's size.
            Assert.True(Shows($"10042_0001.bin: {Size("10042_0001.bin")} of {Size("10042_0001.bin")} bytes"));
            Assert.True(Shows($"item 0: 10042_0001.bin | {Size("10042_0001.bin")} bytes | downloaded: True"));
            Assert.Contains(screen.Render(), line => line.Contains("To download: 0"));

            // A downloaded file is kept under the storage folder in Meters/<serial>/ with its
            // meter name.
            var local = Path.Combine(GeneralUtilities.PersistenceFolder, "Meters", "10042", "10042_0001.bin");
            Assert.Equal(File.ReadAllBytes(Path.Combine(_folder, "meter", "10042_0001.bin")), File.ReadAllBytes(local));
            // One download leaves one summary row, pointing at the kept file, and one index row.
            using (var db = new SQLiteConnection(RepositoryProviderExtensions.ResultDatabasePath))
            {
                var summary = Assert.Single(db.Table<FileSummary>().ToList());
                Assert.Equal((local, Source.MicDat), (summary.FullName, summary.Source));
                Assert.InRange(summary.RunTime, 0u, 5u);
                Assert.Equal(local, Assert.Single(db.Table<FileIndex>().ToList()).FileName);
            }

            // The app is put to sleep, a second run is recorded on the meter, and the app starts
            // again over the same storage.
            Phone.Program.Lifecycle(app, "SendSleep");
            RecordARun();
            Start();
            OpenMeterPage();
            Tap("Files");
            // After the restart the earlier file still reads downloaded, now as item 1 behind the
            // new file.
            Assert.True(Shows($"item 1: 10042_0001.bin | {Size("10042_0001.bin")} bytes | downloaded: True"));

            // Each file downloaded has its own index row.
            Tap("item 0");
            Tap("Download");
            List<FileIndex> rows = null;
            Assert.True(main.RunUntil(() =>
            {
                // A new connection on each poll reads the rows as stored at that moment.
                using (var db = new SQLiteConnection(RepositoryProviderExtensions.ResultDatabasePath))
                    return (rows = db.Table<FileIndex>().ToList()).Count == 2;
            }, TimeSpan.FromSeconds(15)));
            // The two index rows follow download order and have different ids.
            Assert.Equal(new[] { local, Path.Combine(Path.GetDirectoryName(local), "10042_0002.bin") }, rows.Select(r => r.FileName));
            Assert.NotEqual(rows[0].Id, rows[1].Id);
        }

        [Fact]
        public void DeleteTakesTheFileOffTheMeterAndTheListAndDeleteAllTheRest()
        {
            RecordARun();
            RecordARun();
            OpenMeterPage();
            Tap("Files");
            Assert.True(Shows("item 1: 10042_0001.bin"));

            Tap("item 1");
            Tap("Delete");
            // The deleted file leaves the list, and the meter's folder keeps only the other file.
            Assert.True(main.RunUntil(() => !screen.Render().Any(line => line.Contains("10042_0001.bin")), TimeSpan.FromSeconds(10)));
            Assert.Contains(screen.Render(), line => line.Contains("item 0: 10042_0002.bin"));
            Assert.Equal(new[] { "10042_0002.bin" }, Directory.GetFiles(Path.Combine(_folder, "meter"), "*.bin").Select(Path.GetFileName));

            Tap("Delete all");
            Assert.True(main.RunUntil(() => !screen.Render().Any(line => line.Contains("10042_")), TimeSpan.FromSeconds(10)));
            // After Delete all the meter folder holds no .bin files and nothing is left to
            // download.
            Assert.Empty(Directory.GetFiles(Path.Combine(_folder, "meter"), "*.bin"));
            Assert.Contains(screen.Render(), line => line.Contains("To download: 0"));
        }

        [Fact]
        public void The831COpensTheSoundAdvisorPageAndItsModelKeepsItsFileList()
        {
            // A second server on its own free port, with serial 20077 and model M831C, serves this
            // test only.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var slm = new MeterServer(port, "20077", "M831C", "Meter C", Path.Combine(_folder, "slm")))
            {
                Task.Run(slm.Start).Wait();
                var entry = new KnownMeterEntry { IpAddress = "127.0.0.1", Port = (ushort)port, SerialNumber = "20077" };
                // The model is built directly from a TCP connection, bypassing the device list,
                // and one run is recorded through it.
                var model = (M831CMeterModel)Wait(() => new MobileFactory { PacketBridge = new TcpMeterConnection(entry) }.Get831CModelAsync());
                Wait(model.RunAsync);
                Wait(model.StopAsync);
                var meter = new M831CMeterViewModel { Name = "Meter C", Model = model };
                // The view model's initialization runs on the main thread, so it has to be pumped
                // until it completes.
                Assert.True(main.RunUntil(() => meter.Initialization.IsCompleted, TimeSpan.FromSeconds(10)));

                var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;
                panel.SelectedDevice = meter;
                // The page is chosen by SpartanPageLocator from the view model and pushed through
                // the page service.
                DependencyService.Get<IPageService>().PushNewPageAsync(SpartanPageLocator.PageOf(meter));
                Idle();
                Assert.IsType<SoundAdvisorPage>(((NavigationPage)((MainPage)app.MainPage).CurrentPage).CurrentPage);
                Assert.True(Shows("Files: 1"));

                Tap("Files");
                Assert.True(Shows("item 0: 20077_0001.ldbin"));
                // The model's own file list holds the one .ldbin file the page shows.
                Assert.Equal("20077_0001.ldbin", (string)Assert.Single(model.FileList)["name"]);
            }
        }

        [Fact]
        public void ADeviceFileIsReadBlockByBlockWithinItsBuffer()
        {
            RecordARun();
            var entry = new KnownMeterEntry { IpAddress = "127.0.0.1", Port = (ushort)_port, SerialNumber = "10042" };
            var bytes = File.ReadAllBytes(Path.Combine(_folder, "meter", "10042_0001.bin"));
            using (var connection = new TcpMeterConnection(entry))
            {
                // Whole blocks only.
                int whole = bytes.Length / 512 * 512;
                var copy = new MemoryStream();
                // With the full length asked for, the stream still receives only the whole blocks.
                Assert.True(Wait(() => connection.GetToStreamAsync("10042_0001.bin", copy, bytes.Length)));
                Assert.Equal(bytes.Take(whole), copy.ToArray());

                // The next block goes into the buffer; the reply tells how far the meter got.
                var buffer = new byte[512];
                // The request names no offset, yet the buffer receives the tail. In the 1300-byte
                // case that is the last 276 bytes, and the reply's position is 1300.
                var reply = Wait(() => connection.RequestFileAsync("device_file_request/10042_0001.bin", buffer));
                Assert.Equal(bytes.Length, (long)reply["position"]);
                Assert.Equal(bytes.Skip(whole), buffer.Take(bytes.Length - whole));
            }
        }
    }
}
