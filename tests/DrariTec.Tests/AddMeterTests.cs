/*
 * Drives the add-meter form through the screen helper and checks each step. A port that is not a
 * number adds no row. A numeric port with a nickname adds one row, and the entry is read back from
 * the options file on disk. After TCP is picked in settings, the row reaches Found while the local
 * MeterServer runs and Lost once it is disposed. The constructor resets the container, registers
 * the phone services, points persistence at a new folder and only then creates and starts the App;
 * Dispose deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.ViewModels;
using Meter;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A network meter added on the add-meter page of the app started as the phone starts it.
    /// </summary>
    public class AddMeterTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance gives each test its own folder, so options kept by one test
        /// never show up in another.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-add-" + Guid.NewGuid().ToString("N"));
        private readonly Phone.MainThread main;
        private readonly App app;

        public AddMeterTests()
        {
            // Order matters: the container is reset and the services and folder are set before the
            // App is created, so the App is built against this test's state.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;

            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            Idle();
        }

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Used after every touch, so that queued main-thread work is run before the next step or
        /// assertion.
        /// </summary>
        private void Idle() => main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

        [Fact]
        public void AMeterAddedByItsAddressIsKeptFoundByTheTcpMonitorAndShownWithItsStatus()
        {
            // Binding loopback port 0 makes the system pick a free port; the listener is stopped
            // again so the MeterServer can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var meter = new MeterServer(port, "10042", "Mx21", "Meter B", Path.Combine(_folder, "meter"));
            meter.Start();
            var screen = new Phone.Screen(app);
            var panel = (DevicePanelViewModelMobile)app.MainPage.BindingContext;

            screen.Tap("Add New TCPIP Meter");
            Idle();
            screen.Type("connectionType", "TCP");
            screen.Type("ipAddress", "127.0.0.1");
            // "no port" is not a number, so the add must be refused; the empty row list checked
            // below proves it.
            screen.Type("port", "no port");
            screen.Tap("add");
            Idle();
            Assert.Empty(panel.deviceItemsInternal);

            // The address typed before is not typed again, so the form is expected to keep it
            // across the refused attempt.
            screen.Type("connectionType", "TCP");
            screen.Type("port", port.ToString());
            screen.Type("name", "Field meter");
            screen.Tap("add");
            Idle();
            Assert.Contains(screen.Render(), line => line.Contains("item 0: 127.0.0.1"));

            // Kept: the options file read again holds the entry.
            var environment = new LdEnvironment(null, null);
            // A fresh OptionsFileManager reads the file from disk, so the assertion checks what
            // was persisted rather than what the app holds in memory.
            using (var options = new OptionsFileManager(new DataStoreProvider(new MetadataOnlyPathProvider(), environment), environment))
            {
                var kept = (JObject)Assert.Single(JArray.Parse(options.GetValue(OptionKey.MeterEntries)));
                Assert.Equal(("127.0.0.1", port, "Field meter"), ((string)kept["ip"], (int)kept["port"], (string)kept["Nickname"]));
            }

            screen.Back();
            Idle();
            screen.Tap("Settings");
            Idle();
            // The row is waited on only after TCP is picked as the connection type in settings.
            screen.Pick("connectionPicker", "TCP");
            Idle();
            screen.Back();
            var row = Assert.Single(panel.deviceItemsInternal);
            // Waits up to 20 s; the model type Mx21MeterModel matches the "Mx21" model given to
            // the MeterServer.
            Assert.True(main.RunUntil(() => row.Status == DeviceItemViewModel.Found && row.Meter != null, TimeSpan.FromSeconds(20)));
            Assert.Equal("Field meter", row.Name);
            Assert.IsType<Mx21MeterModel>(((MeterViewModelBase)row.Meter).Model);
            Assert.Contains(screen.Render(), line => line.Contains("Field meter | found"));

            meter.Dispose();
            // Disposing the server must turn the row Lost within 30 s, and its TcpMonitor must
            // then report not found.
            Assert.True(main.RunUntil(() => row.Status == DeviceItemViewModel.Lost, TimeSpan.FromSeconds(30)));
            Assert.False(((BrireTo.SDK.BraviRa.Monitors.TcpMonitor)panel.DevicesList.Single().ConnectionMonitor).IsFound);
            panel.DevicesList.Remove(panel.DevicesList.Single());
        }
    }
}
