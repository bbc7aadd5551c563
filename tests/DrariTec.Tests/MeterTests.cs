/*
 * Runs the M730 path end to end against a local MeterServer that records 72.5 as its level. The
 * test runs the model, waits, stops it, lists and downloads the single file, and translates that
 * file. It checks the recorded times against Unix-second timestamps taken around the run. Dispose
 * removes the temporary folder, which holds the meter's files and the downloaded copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.TelvoTec;
using Meter;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// A run on a stand-in meter, stopped, downloaded and translated as the app does it.
    /// </summary>
    public class MeterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-meter-" + Guid.NewGuid().ToString("N"));

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public async Task TheTranslatorReadsTheRunOfAM730FromTheFileDownloadedFromIt()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The last argument is the level the server records; it comes back as the first Ln
            // value of the translated record.
            using (var meter = new MeterServer(port, "10042", "M730", "Meter A", Path.Combine(_folder, "meter"), 72.5f))
            {
                meter.Start();
                var entry = new KnownMeterEntry { IpAddress = "127.0.0.1", Port = (ushort)port, SerialNumber = "10042" };
                var model = new M730MeterModel { Connection = new TcpMeterConnection(entry) };

                // The run's start time must fall between this timestamp and the one taken after
                // Stop.
                uint before = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Assert.True((await model.RunAsync()).Success);
                // A wait of just over 2 seconds makes a run time of at least 2 whole seconds
                // possible, which the range check below needs.
                await Task.Delay(2100);
                Assert.True((await model.StopAsync()).Success);
                uint after = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

                var file = Assert.Single(await model.GetDataFileList());
                string local = Path.Combine(_folder, (string)file["name"]);
                using (var stream = File.Create(local))
                {
                    // Starts at offset 0 with the manual cause, writing into the local file.
                    var download = await model.StartFileDownload((string)file["name"], (string)file["type"], 0, stream, DownloadCause.Manual);
                    Assert.True((bool)download["complete"]);
                    // The download's byte count equals the size the file list reported.
                    Assert.Equal((long)file["size"], (long)download["bytes"]);
                }

                // TranslateFileComplete returns a pair whose second item holds the record list. A
                // run that was started and stopped once yields one record.
                var result = new SpartanTranslator(null, null).TranslateFileComplete(local);
                var record = Assert.IsType<SpartanRecord>(Assert.Single(result.Item2.RecordList).Record);
                Assert.InRange(record.StartTimeSeconds, before, after);
                Assert.InRange(record.RunTimeSeconds, 2u, after - before);
                // The stop time is the start time plus the run time.
                Assert.Equal(record.StartTimeSeconds + record.RunTimeSeconds, record.OverallData.stopTime);
                Assert.Equal(72.5f, record.LnData.Ln[0]);
            }
        }
    }
}
