/*
 * Two UI tests pick a BluetoothMeter, registered on PhoneBluetooth.Default before the App starts,
 * in the settings dialog. OK gives one device with a BleMonitor whose meter page reads, changes
 * and keeps a setting, runs, stops and serves the run's file. Cancel leaves no device and no
 * LDService connection. Three more tests drive BLEConnection and MobileCommAdapter against a
 * ScriptedConnection that answers each written packet during the write itself. Setup and Dispose
 * both clear the Bluetooth list. Dispose also drops the LDService connection and deletes the
 * folder only if a test created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Connection;
using BrireTo.SDK.ObviRa.Packets;
using BrireTo.SDK.ObviRa.Packets.Events;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using Meter;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A Bluetooth meter picked in the settings of the app started as the phone starts it, and the
    /// packet rules its connection and adapter rest on.
    /// </summary>
    [Collection("Phone")]
    public class BluetoothTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-ble-" + Guid.NewGuid().ToString("N"));
        private readonly Phone.MainThread main;

        public BluetoothTests()
        {
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;
            // Cleared before each test, so a meter added by an earlier test never appears in this
            // one's dialog.
            Phone.PhoneBluetooth.Default.Clear();
        }

        public void Dispose()
        {
            LDService.SetConnection(null);
            Phone.PhoneBluetooth.Default.Clear();
            // The scripted-connection tests write no meter files, so the folder may not exist.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private void Idle() => main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));

        private T Wait<T>(Func<Task<T>> call)
        {
            // Task.Run starts the call off the main thread while RunUntil keeps the main loop
            // running, so work the call posts back to the main thread can run. Blocking on the
            // task directly would leave that work unrun. GetAwaiter().GetResult() rethrows the
            // call's own exception rather than an AggregateException, which the Assert.Throws
            // checks for IOException and KeyNotFoundException need.
            var task = Task.Run(call);
            Assert.True(main.RunUntil(() => task.IsCompleted, TimeSpan.FromSeconds(15)));
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// A touch whose command goes on on its own (run / stop), which the test does not wait for.
        /// </summary>
        private static void Untracked(Action touch)
        {
            // With no context set, awaits inside the command the touch starts do not capture the
            // main-thread context, so their continuations run on the thread pool instead of being
            // posted to the main thread. The previous context is put back in finally, even if the
            // touch throws.
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                touch();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private (App, Phone.Screen, DevicePanelViewModelMobile) Start()
        {
            var app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            Idle();
            return (app, new Phone.Screen(app), (DevicePanelViewModelMobile)app.MainPage.BindingContext);
        }

        [Fact]
        public void AMeterPickedInTheBluetoothDialogIsFoundShownAndAnswersItsAdapter()
        {
            // Registered before Start, so the meter is already visible when the settings dialog
            // lists devices.
            Phone.PhoneBluetooth.Default.Add(new BluetoothMeter("20017", "Mx21", "BLE Meter", Path.Combine(_folder, "meter")));
            var (app, screen, panel) = Start();

            screen.Tap("Settings");
            Idle();
            screen.Pick("connectionPicker", "BLE");
            Idle();
            // The devices picker shows nothing selected and the registered meter as its only
            // choice.
            Assert.Contains(screen.Render(), line => line == "  picker: devices = (none) [BLE Meter]");
            screen.Pick("devices", "BLE Meter");
            screen.Tap("OK");
            Idle();
            Assert.IsType<BleMonitor>(panel.DevicesList.Single().ConnectionMonitor);

            var row = Assert.Single(panel.deviceItemsInternal);
            Assert.True(main.RunUntil(() => row.Status == DeviceItemViewModel.Found && row.Meter != null, TimeSpan.FromSeconds(10)));
            Assert.Equal("BLE", row.ConnectionType);
            // The row's name is the serial, not the Bluetooth name "BLE Meter".
            Assert.Equal("20017", row.Name);
            // The adapter is kept so that the run's file can later be read through it directly.
            var adapter = Assert.IsType<MobileCommAdapter>(((MeterViewModelBase)row.Meter).Model.CommAdapter);

            // Its page: a setting read, changed (by its packet id) and kept by the meter; run, stop.
            screen.Back();
            Idle();
            Assert.Contains(screen.Render(), line => line.Contains("20017 | found"));
            screen.Tap("20017");
            Idle();
            screen.Tap("Read settings");
            // Reading settings finishes asynchronously, so the test waits until the setting picker
            // lists entries starting with Nickname.
            Assert.True(main.RunUntil(() => screen.Render().Any(line => line.Contains("picker: setting = (none) [Nickname")), TimeSpan.FromSeconds(10)));
            screen.Pick("setting", "Threshold");
            Idle();
            Assert.Contains(screen.Render(), line => line.Trim() == "label: Threshold: 80");
            screen.Type("newValue", "90");
            screen.Tap("Change");
            Assert.True(main.RunUntil(() => screen.Render().Any(line => line.Trim() == "label: Threshold: 90"), TimeSpan.FromSeconds(10)));
            // The meter's own settings.json must hold the new value, so the change reached the
            // meter and was not only shown.
            Assert.Equal(90, (int)JObject.Parse(File.ReadAllText(Path.Combine(_folder, "meter", "settings.json")))["Threshold"]);

            // Run and Stop go through Untracked; the rendered run state and file count are polled
            // instead of awaiting the commands.
            Untracked(() => screen.Tap("Run"));
            Assert.True(main.RunUntil(() => screen.Render().Any(line => line.Trim() == "label: Run state: Running"), TimeSpan.FromSeconds(10)));
            Untracked(() => screen.Tap("Stop"));
            Assert.True(main.RunUntil(() => screen.Render().Any(line => line.Trim() == "label: Files: 1"), TimeSpan.FromSeconds(10)));

            // The run's file, read through the adapter, is the file the meter wrote.
            var file = (string)Assert.Single(Wait(() => adapter.SendCommandAndExtract<JArray>("sdk/GetDataFileList")).Item2)["name"];
            // The file is longer than one packet's payload, so the transfer must span several
            // packets. Asking for 10 bytes more than its length must still return exactly the
            // file's bytes.
            byte[] kept = File.ReadAllBytes(Path.Combine(_folder, "meter", file));
            Assert.True(kept.Length > Packet.MaxPayloadSize);
            Assert.Equal(kept, Wait(() => adapter.RetrieveFileRaw(file, 0, kept.Length + 10)));
            screen.Back();
            Idle();
        }

        [Fact]
        public void CancellingTheBluetoothDialogAddsNothing()
        {
            Phone.PhoneBluetooth.Default.Add(new BluetoothMeter("20018", "Mx21", "BLE Meter", Path.Combine(_folder, "meter")));
            var (app, screen, panel) = Start();

            screen.Tap("Settings");
            Idle();
            screen.Pick("connectionPicker", "BLE");
            Idle();
            screen.Pick("devices", "BLE Meter");
            screen.Tap("Cancel");
            Idle();
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.Empty(panel.DevicesList);
            Assert.Null(LDService.Current);
        }

        /// <summary>
        /// A connection whose meter answers each packet written with the packets the script gives.
        /// </summary>
        private sealed class ScriptedConnection : BLEConnection
        {
            /// <summary>
            /// Each written packet is decoded, recorded in Written, and answered by passing each
            /// scripted packet to OnPacketReceived before WriteAsync returns. The answers are
            /// listed first, so the script runs once per write.
            /// </summary>
            private readonly Func<Packet, IEnumerable<Packet>> _script;

            public ScriptedConnection(Func<Packet, IEnumerable<Packet>> script) : base("scripted")
            {
                _script = script;
            }

            public List<Packet> Written { get; } = new List<Packet>();

            protected override Task WriteAsync(byte[] packet)
            {
                var written = PacketHelpers.ReadPacket(packet);
                Written.Add(written);
                foreach (var answer in _script(written).ToList())
                    OnPacketReceived(answer.ToBytes());
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Builds a Response packet carrying the given code and the UTF-8 bytes of the text.
        /// </summary>
        private static Packet Response(PacketResponse code, string text) => new Packet(PacketCommand.Response, (byte)code, Encoding.UTF8.GetBytes(text));

        [Fact]
        public void AnAnswerSpansResponsePacketsUntilOneIsNotFullAndSilenceEndsInNull()
        {
            string full = new string('a', Packet.MaxPayloadSize);
            // "long" answers a full packet and then "tail"; "exact" answers a full packet and then
            // an empty one; anything else gets no answer at all.
            var connection = new ScriptedConnection(p => p.PayloadText == "long"
                ? new[] { Response(PacketResponse.Success, full), Response(PacketResponse.Success, "tail") }
                : p.PayloadText == "exact" ? new[] { Response(PacketResponse.Success, full), Response(PacketResponse.Success, "") }
                : Array.Empty<Packet>());

            Assert.Equal(full + "tail", Wait(() => connection.SendCommand("long")).ResponseString);
            // A full packet means more follows, so the empty packet is needed to end "exact"; its
            // answer is just the full text.
            Assert.Equal(full, Wait(() => connection.SendCommand("exact")).ResponseString);
            var started = DateTime.UtcNow;
            Assert.Null(Wait(() => connection.SendCommand("silence", TimeSpan.FromMilliseconds(200))));
            // The unanswered command yields null after the 200 ms passed in, well before the
            // default CommandTimeout.
            Assert.True(DateTime.UtcNow - started < BLEConnection.CommandTimeout);
        }

        [Fact]
        public void AFileComesInAcknowledgedBlocksAndARefusalThrows()
        {
            // GetFile for a.bin gets block 0 holding 1,2. An Ack of 0 gets block 1 holding 3, and
            // any other Ack gets FileEnd. Every other packet, including GetFile for b.bin, gets a
            // Nonexistent response.
            var connection = new ScriptedConnection(p =>
                p.Command == PacketCommand.GetFile && p.PayloadText == "a.bin" ? new[] { new Packet(PacketCommand.FileData, 0, new byte[] { 1, 2 }) }
                : p.Command == PacketCommand.Ack && p.Id == 0 ? new[] { new Packet(PacketCommand.FileData, 1, new byte[] { 3 }) }
                : p.Command == PacketCommand.Ack ? new[] { new Packet(PacketCommand.FileEnd, 2, null) }
                : new[] { Response(PacketResponse.Nonexistent, "no such file") });

            using (var file = Wait(() => connection.GetFileVersionWithAck("a.bin")))
                Assert.Equal(new byte[] { 1, 2, 3 }, ((MemoryStream)file).ToArray());
            // Exactly one Ack per block, in order: 0, then 1.
            Assert.Equal(new byte[] { 0, 1 }, connection.Written.Where(p => p.Command == PacketCommand.Ack).Select(p => p.Id));
            var refused = Assert.Throws<IOException>(() => Wait(() => connection.GetFileVersionWithAck("b.bin")));
            // The refusal surfaces as an IOException naming the response code.
            Assert.Contains("Nonexistent", refused.Message);
        }

        [Fact]
        public void TheAdapterLearnsSettingIdsFromTheSettingsListAndTakesOnlySuccessfulAnswers()
        {
            // Packets with id 0 are commands: "settings" returns a JSON object with Alpha and
            // Beta, "mode" returns "7", and any other command is answered Invalid. Packets with
            // any other id are setting writes and get their own payload echoed back as Success.
            var connection = new ScriptedConnection(p =>
                p.Id == 0 && p.PayloadText == "settings" ? new[] { Response(PacketResponse.Success, "{\"Alpha\":1,\"Beta\":\"x\"}") }
                : p.Id == 0 && p.PayloadText == "mode" ? new[] { Response(PacketResponse.Success, "7") }
                : p.Id == 0 ? new[] { Response(PacketResponse.Invalid, "\"refused\"") }
                : new[] { Response(PacketResponse.Success, p.PayloadText) });
            LDService.SetConnection(connection);
            var adapter = new MobileCommAdapter(null);
            // Initialization is awaited before any lookup, so the settings list has been fetched.
            Wait(async () => { await adapter.Initialization; return true; });

            // The lookup is by lowercase name; Beta, second in the list, gets id 2.
            Assert.Equal(2, SettingsDefinitions.GetSettingId("beta"));
            Assert.Equal("y", (string)Wait(() => adapter.SetSettings(new JObject { ["Beta"] = "y" }))["Beta"]);
            // The write for Beta went out with Beta's id, 2.
            Assert.Equal(2, connection.Written.Last().Id);
            // Gamma is not in the settings list, so it has no id and the write throws.
            Assert.Throws<KeyNotFoundException>(() => Wait(() => adapter.SetSettings(new JObject { ["Gamma"] = 1 })));

            // The Invalid answer to "other" gives false and null.
            Assert.Equal((false, null), Wait(() => adapter.SendCommandAndExtract<string>("other")));
            // Even the successful "7" answer to "mode" gives false and the default
            // EventStatusSource here.
            Assert.Equal((false, default(EventStatusSource)), Wait(() => adapter.SendCommandAndExtract<EventStatusSource>("mode")));
            Assert.Throws<InvalidDataException>(() => new ReportModeStatusPacket(new Packet(PacketCommand.ReportEventStatus, 0, new[] { (byte)EventStatusSource.Calibration }).ToBytes()));
            Assert.Throws<InvalidDataException>(() => PacketHelpers.ReadPacket(new byte[] { 1, 5, 0, 65 }));
        }
    }
}
