/*
 * Exercises firmware updates end to end. A meter server on a loopback TCP port plays the meter,
 * and the app, started as the phone starts it, talks to it through an M730MeterModel over a
 * TcpMeterConnection. Helpers build firmware images with a trailing CRC-32, pack them into zip
 * files in the test folder, leave uploads waiting on the meter, push the meter's page and pick a
 * zip through the file dialog. The UI tests drive the screen and pump the main thread with
 * RunUntil until the expected text appears; the UpdateManager and FirmwareArchive tests call those
 * types directly. Dispose stops the meter and deletes the folder that holds both the app's saved
 * data and the meter's files.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.VelveDor;
using BrireTo.SDK.VelveDor.Update;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using DrariTec.Views;
using Meter;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A meter's firmware updated from a zip, from its page of the app started as the phone starts
    /// it, against a stand-in meter.
    /// </summary>
    public class FirmwareTests : IDisposable
    {
        /// <summary>
        /// One folder for each test object holds persistence, the zips, the extracted files and the
        /// meter's own folder, so Dispose can remove everything with one recursive delete.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-firmware-" + Guid.NewGuid().ToString("N"));
        private readonly Phone.MainThread main;
        private readonly App app;
        private readonly Phone.Screen screen;
        private readonly MeterServer meter;
        private readonly M730MeterModel model;

        public FirmwareTests()
        {
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;
            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            screen = new Phone.Screen(app);
            Idle();

            // Binding to port 0 lets the OS pick a free loopback port; the listener is stopped at
            // once so the meter server can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The serial 10042 given to the server is the same one used in the KnownMeterEntry
            // below.
            meter = new MeterServer(port, "10042", "M730", "Meter A", Path.Combine(_folder, "meter"));
            meter.Start();
            model = new M730MeterModel { Connection = new TcpMeterConnection(new KnownMeterEntry { IpAddress = "127.0.0.1", Port = (ushort)port, SerialNumber = "10042" }) };
        }

        public void Dispose()
        {
            // The meter is stopped before its folder, which lies inside _folder, is deleted.
            meter.Dispose();
            Directory.Delete(_folder, true);
        }

        private void Idle() => main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

        /// <summary>
        /// A firmware image as the stand-in reads one: its version on the first line, its CRC-32 at
        /// the end.
        /// </summary>
        private static byte[] Image(string version)
        {
            // For version "2.1.0" the data is the 6 bytes of "2.1.0\n", the 9 of "firmware " and
            // 3000 x's, 3015 bytes in all; the 4 CRC bytes make 3019.
            byte[] data = Encoding.ASCII.GetBytes(version + "\nfirmware " + new string('x', 3000));
            // The CRC covers only the data bytes before it, so changing any of them makes the
            // trailing CRC mismatch.
            return data.Concat(BitConverter.GetBytes(Crc32.HashToUInt32(data))).ToArray();
        }

        private string Zip(string name, params (string Entry, byte[] Data)[] entries)
        {
            // The folder may not exist yet when the first zip is made, and CreateDirectory does
            // nothing if it already does.
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, name);
            // Each entry's stream is closed before the archive is disposed, and disposing writes
            // the archive out, so the returned path names a complete file.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var (entry, data) in entries)
                {
                    using (Stream stream = zip.CreateEntry(entry).Open())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Leaves an update of <paramref name="type"/> waiting on the meter.
        /// </summary>
        private void Upload(string type, byte[] image) => Task.Run(async () =>
        {
            // The start, data and end steps run in that order with the image's length and CRC-32,
            // and each must succeed; Task.Run with a blocking wait keeps these awaits off the main
            // thread. The update is left waiting, so CheckUpdateStatusFlagsAsync later reports its
            // type.
            Assert.True((await model.StartUploadAsync("image.bin", type, image.Length, 0, Crc32.HashToUInt32(image))).Success);
            Assert.True((await model.UploadBinaryDataAsync(image, image.Length, 0, "0", default)).Success);
            Assert.True((await model.EndUploadAsync("done")).Success);
        }).GetAwaiter().GetResult();

        private void OpenMeterPage()
        {
            // A fresh view model is put on the shared model, so the page uses the same meter
            // connection that the test's own calls use.
            var meterVm = new M730MeterViewModel { Model = model, Name = "Meter A" };
            var navigation = (NavigationPage)((TabbedPage)app.MainPage).CurrentPage;
            // The page is pushed on the current tab's NavigationPage, and ShowFront afterwards
            // tells the pages which one is in front.
            navigation.PushAsync(new DosimeterPage(meterVm));
            Idle();
            screen.ShowFront();
        }

        private void PickInFileDialog(string zip)
        {
            screen.Tap("Update firmware");
            // The file dialog opens asynchronously, so the main thread is pumped until the dialog
            // is the visible page before the path is typed.
            Assert.True(main.RunUntil(() => screen.Visible is FileOpenDialogPage, TimeSpan.FromSeconds(5)));
            screen.Type("fileName", zip);
            screen.Tap("Open");
            Idle();
        }

        [Fact]
        public void AFirmwareZipPickedOnAMetersPageIsSentAndRunThroughItsStagesAndThePageShowsTheNewVersion()
        {
            OpenMeterPage();
            PickInFileDialog(Zip("M730_fw.zip", ("M730_2.1.0.bin", Image("2.1.0")), ("version.txt", Encoding.ASCII.GetBytes("2.1.0"))));

            Assert.IsType<UpdateProgressDialogPage>(screen.Visible);
            // Stage labels change as the update goes on, so every one seen on each poll is
            // gathered; a single render at the end would show only the last label.
            var seen = new System.Collections.Generic.HashSet<string>();
            Assert.True(main.RunUntil(() =>
            {
                seen.UnionWith(screen.Render().Where(l => l.Contains("label: Stage:")));
                return screen.Render().Any(l => l.Contains("Update complete: 2.1.0"));
            }, TimeSpan.FromSeconds(15)));
            // Render lines carry two spaces of indentation, so the expected text includes them.
            Assert.Contains("  label: Stage: UpdateStage", seen);
            // The percentage's label is drawn on its own, after or before the message's.
            Assert.True(main.RunUntil(() => screen.Render().Contains("  label: 100%"), TimeSpan.FromSeconds(5)));

            screen.Tap("Close");
            Assert.True(main.RunUntil(() => app.MainPage.Navigation.ModalStack.Count == 0, TimeSpan.FromSeconds(5)));
            // The page reads the version back after the dialog closes, and the meter itself must
            // hold 2.1.0 too.
            Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Trim() == "label: Firmware: 2.1.0"), TimeSpan.FromSeconds(10)));
            Assert.Equal("2.1.0", meter.Firmware);
            // The panel's UpdaterFactory must be the app's own factory from DrariTec.Utilities.
            Assert.IsType<Utilities.UpdateManagerFactory>(((DevicePanelViewModelMobile)app.MainPage.BindingContext).UpdaterFactory);
        }

        [Fact]
        public void AZipWithNoUpdateFileShowsTheCodesMessageAndADfuImageAsksTheMeterTypeFirst()
        {
            OpenMeterPage();
            // A zip with no update file is rejected with a message dialog whose text contains
            // fmtMsgNoMetersInSerialRange.
            PickInFileDialog(Zip("notes.zip", ("readme.txt", Encoding.ASCII.GetBytes("no firmware"))));
            Assert.True(main.RunUntil(() => screen.Visible is MessageDialogPage, TimeSpan.FromSeconds(5)));
            Assert.Contains(screen.Render(), l => l.Contains("fmtMsgNoMetersInSerialRange"));
            screen.Tap("OK");
            Idle();
            Assert.Empty(app.MainPage.Navigation.ModalStack);

            // A .dfu entry makes the app ask for the meter type before anything is sent.
            string dfu = Zip("M730_dfu_2.3.0.zip", ("M730_2.3.0.dfu", Image("2.3.0")));
            PickInFileDialog(dfu);
            Assert.True(main.RunUntil(() => screen.Visible is DfuMeterTypeDialogPage, TimeSpan.FromSeconds(5)));
            screen.Tap("Cancel");
            Idle();
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            // After Cancel no update was started on the meter, so its status flags read as an
            // empty string.
            Assert.Equal("", Task.Run(model.CheckUpdateStatusFlagsAsync).Result);

            PickInFileDialog(dfu);
            Assert.True(main.RunUntil(() => screen.Visible is DfuMeterTypeDialogPage, TimeSpan.FromSeconds(5)));
            // Tapping OK without choosing a type goes ahead with M250, which the panel keeps as
            // DfuMeterType.
            screen.Tap("OK");
            Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Contains("Update complete: 2.3.0")), TimeSpan.FromSeconds(15)));
            Assert.Equal(MeterType.M250, ((DevicePanelViewModelMobile)app.MainPage.BindingContext).DfuMeterType);
            // The update ends before the test does.
            screen.Tap("Close");
            Idle();
        }

        [Fact]
        public void TheKindAskedForIsTheOneStartedAndACorruptedImageFailsInTheMetersVerifyingStage() => Task.Run(async () =>
        {
            // A 50 ms poll interval keeps the waits for the meter's stage changes short.
            var manager = new UpdateManager { PollInterval = TimeSpan.FromMilliseconds(50) };
            var reports = new System.Collections.Generic.List<ProgressEventArgs>();
            manager.UpdateProgress += (s, e) => reports.Add(e);
            // An options update is left waiting first, so the test can show that Update starts
            // only the kind named in the job.
            Upload("Options", Image("1.0"));

            byte[] corrupted = Image("2.2.0");
            // Byte 10 lies inside "2.2.0\nfirmware ", which is 15 bytes, so flipping its bits
            // leaves the length alone but breaks the trailing CRC.
            corrupted[10] ^= 0xff;
            string image = Path.Combine(_folder, "M730_2.2.0.bin");
            File.WriteAllBytes(image, corrupted);
            var job = new UpdateMeter(null, UpdateType.Firmware);
            // Update reports the failure by returning false rather than by throwing.
            Assert.False(await manager.Update(model, job, image));

            // Repeated reports of one stage collapse to a single entry, so each stage is listed
            // once and none is reported after UpdateStage.
            Assert.Equal(new[] { Stage.DownloadStage, Stage.IdentificationStage, Stage.UpdateStage },
                reports.Select(r => r.Stage.Stage).Distinct());
            Assert.Contains(reports, r => r.Message == "Firmware: Verifying");
            Assert.Equal("The Firmware update failed: The image fails its CRC check.", reports.Last().Message);
            Assert.Equal(Stage.UpdateStage, job.UpdateStage.Stage);
            // The failed image is not applied, and the meter keeps the firmware it started with.
            Assert.Equal("2.0.0", meter.Firmware);
            // The options update waits still: only the firmware update was started.
            Assert.Equal("Options", await model.CheckUpdateStatusFlagsAsync());
        }).GetAwaiter().GetResult();

        [Fact]
        public void AMeterWithAFirmwareUpdateWaitingShowsItOnItsPageToASignedInUser()
        {
            Upload("Firmware", Image("2.5.0"));
            OpenMeterPage();
            // Without a signed-in user the page shows False even though an update is waiting.
            Assert.Contains(screen.Render(), l => l.Trim() == "label: Firmware update waiting: False");

            // AppViewModel.Instance is static and so outlives the test; the finally block clears
            // the user so that later tests start signed out.
            AppViewModel.Instance.SetCurrentUser(new JObject { ["name"] = "tester" });
            try
            {
                // A second page is pushed after sign-in so that its check runs with the user set.
                OpenMeterPage();
                Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Trim() == "label: Firmware update waiting: True"), TimeSpan.FromSeconds(5)));
                // The page's check ends before the test does.
                Idle();
            }
            finally
            {
                AppViewModel.Instance.SetCurrentUser(null);
            }
        }

        [Fact]
        public void AFirmwareArchiveGivesItsFullImageAndPatchWithTheVersionOfItsVersionEntryElseOfItsName()
        {
            // The "2.4.1\n" of the version entry wins over the 1.9 in the zip name, with its line
            // end dropped; notes.txt plays no part in the result.
            string both = Zip("fw_1.9.zip", ("app.bin", new byte[200]), ("app_patch.bin", new byte[50]), ("version", Encoding.ASCII.GetBytes("2.4.1\n")), ("notes.txt", new byte[500]));
            ExtractedFiles files = FirmwareArchive.Extract(both, Path.Combine(_folder, "out"));
            Assert.Equal(("app.bin", "app_patch.bin", "2.4.1"), (files.FullUpdateFile.File.Name, files.PatchFile.File.Name, files.Version));
            Assert.True(files.FullUpdateFile.File.Exists);

            // With no version entry the version comes from the zip's name, and with no patch entry
            // PatchFile is null; a null output folder is accepted.
            ExtractedFiles named = FirmwareArchive.Extract(Zip("M730_fw_3.0.2.zip", ("m.fw", new byte[10])), null);
            Assert.Equal(("3.0.2", null), (named.Version, named.PatchFile));

            // A zip with no firmware entry yields the shared ExtractedFiles.Empty instance itself,
            // not just an equal value.
            Assert.Same(ExtractedFiles.Empty, FirmwareArchive.Extract(Zip("none.zip", ("readme.txt", new byte[5])), null));
        }
    }
}
