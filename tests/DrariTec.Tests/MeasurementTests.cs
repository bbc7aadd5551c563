/*
 * Covers the way from a meter's measurement file to what the app shows, and the parsing rules of
 * the translators. The UI tests start the app through Start, which resets the container, brings up
 * the main thread and puts persistence in the test folder. They then drive the app with screen
 * taps, using Idle to let the pages settle and Numbers to read the front page's text. One test
 * runs a meter server with real runs and downloads. The others write files, either with
 * MeasurementFile or with the Block and SpartanFile helpers that lay out the header, data and CRC
 * fields, and hand them to SpartanTranslator, HvmTranslator, SpartanConverter or the app's
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using BrireTo.SDK.LDTranslateManagerStd;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using DrariTec.Views;
using GalaSoft.MvvmLight.Messaging;
using Meter;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// The newest measurement: a downloaded file translated into records of the project and
    /// opened with its numbers, LAV and plots; and the translators' rules.
    /// </summary>
    public class MeasurementTests : IDisposable
    {
        /// <summary>
        /// All files of a test, the app's saved data and the meter server's folder included, live
        /// here so Dispose can delete them in one go.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-measurement-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These fields stay unset until Start runs, because the translator tests never start the
        /// app.
        /// </summary>
        private Phone.MainThread main;
        private App app;
        private Phone.Screen screen;

        public void Dispose()
        {
            // Tests that never write anything leave no folder, so the folder is checked before the
            // recursive delete.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private Phone.Screen Start()
        {
            // The static container is cleared so that services registered by an earlier test are
            // not reused.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            GeneralUtilities.PersistenceFolder = _folder;
            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            screen = new Phone.Screen(app);
            Idle();
            return screen;
        }

        /// <summary>
        /// Runs the app until it rests, telling the pages which is in front as the phone does.
        /// </summary>
        private void Idle()
        {
            main.RunUntilIdle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            // The null check covers a call made before Start has set the screen; the second,
            // shorter idle lets the pages react to being shown.
            screen?.ShowFront();
            main.RunUntilIdle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// The main page is a TabbedPage whose current tab is a NavigationPage, and the page on top
        /// of that stack is the one in front.
        /// </summary>
        private Page Front => ((NavigationPage)((TabbedPage)app.MainPage).CurrentPage).CurrentPage;

        private string Numbers(Phone.Screen screen)
        {
            // ShowFront comes first so the text is that of the page now on top, joined into one
            // string with one line per rendered line.
            screen.ShowFront();
            return string.Join("\n", screen.Render());
        }

        [Fact]
        public void ARunDownloadedFromTheFilesPageOpensWithItsNumbersLavAndTimeHistoryAndTheNextOneOpensInstead()
        {
            // Port 0 makes the OS hand out a free loopback port, which is read and then released
            // for the meter server to take.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var meterFolder = Path.Combine(_folder, "meter");
            // The 70 passed here is the value that the chart's first thumb row must show further
            // down.
            using (var meter = new MeterServer(port, "10042", "M730", "Meter A", meterFolder, 70))
            {
                meter.Start();
                var screen = Start();
                // The meter is added by hand as a TCP meter, and then the connection picker in the
                // settings is set to TCP so the list finds it.
                screen.Tap("Add New TCPIP Meter");
                Idle();
                screen.Type("connectionType", "TCP");
                screen.Type("ipAddress", "127.0.0.1");
                screen.Type("port", port.ToString());
                screen.Type("name", "Meter A");
                screen.Tap("add");
                Idle();
                screen.Back();
                Idle();
                screen.Tap("Settings");
                Idle();
                screen.Pick("connectionPicker", "TCP");
                Idle();
                screen.Back();
                // Finding the meter involves network work, so the thread is pumped for up to 20 s
                // until the meter's row reads found.
                Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Contains("Meter A | found")), TimeSpan.FromSeconds(20)));
                screen.Tap("Meter A");
                Idle();

                // Two runs, of 3 s and 2 s, give two files, and each round checks that the newest
                // one is the one that opens.
                foreach (var seconds in new[] { 3, 2 })
                {
                    screen.Tap("Run");
                    // The predicate is never true, so this only keeps the main thread running for
                    // the run's length while the meter records.
                    main.RunUntil(() => false, TimeSpan.FromSeconds(seconds));
                    screen.Tap("Stop");
                    Idle();
                    screen.Tap("Files");
                    Idle();
                    // The new file's row must show it as not yet downloaded before Download all is
                    // tapped.
                    Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Contains("downloaded: False")), TimeSpan.FromSeconds(10)));
                    screen.Tap("Download all");
                    Assert.True(main.RunUntil(() => Front is OpenFilesPage && Numbers(screen).Contains("LAV:"), TimeSpan.FromSeconds(20)));

                    // The numbers are the newest file's, and the LAV is worked out from its SEL
                    // and run time.
                    var file = Directory.GetFiles(meterFolder, "*.bin").OrderBy(f => f).Last();
                    // File names sort by their running number, so the last one is the newest; it
                    // is translated again here to get the numbers the page must show.
                    var record = (SpartanRecord)new SpartanTranslator(null, null).TranslateFileComplete(file).Item2.RecordList[0].Record;
                    var numbers = Numbers(screen);
                    Assert.Contains($"Total time: {record.RunTimeSeconds}", numbers);
                    var sel = Math.Round(record.ModOverallData.SEF.level, 1);
                    Assert.Contains($"SEL (dB):   {sel:F1} dB", numbers);
                    // LAV = SEL − 30·log10(T / 28800). For a 3600 s run log10(0.125) ≈ −0.903, so
                    // the LAV is the SEL plus 27.1 dB; for a 28800 s run the two are equal.
                    Assert.Contains($"LAV: {sel - 30 * Math.Log10(record.RunTimeSeconds / 28800.0):F1} dB", numbers);
                    Assert.Contains("serial number 10042", numbers);

                    screen.Tap("Chart");
                    Idle();
                    var scripts = screen.Render().Where(l => l.Contains("script: ")).ToList();
                    // Each time-history timestamp is multiplied by 1000 and printed with one
                    // decimal, so 1.5 becomes 1500.0, in the first script the chart page runs.
                    Assert.Equal($"addTimes([{string.Join(",", record.TimeHistory.Select(e => (e.Timestamp * 1000.0).ToString("0.0")))}])",
                        scripts[0].Trim().Substring("script: ".Length));
                    // The second script sends the level rows, which begin with three 70.0 values.
                    Assert.StartsWith("script: addThumb([[70.0,70.0,70.0]", scripts[1].Trim());
                    screen.Back();
                    Idle();
                    screen.Back();
                    Idle();
                    // The three Back taps leave the pages pushed in this round, so the next round
                    // taps Run on the meter's page.
                    screen.Back();
                    Idle();
                }

                var panel = (DevicePanelViewModel)app.MainPage.BindingContext;
                // Each of the two rounds added exactly one file to the current project.
                Assert.Equal(2, panel.CurrentProject.Files.Count);

                // A file that is no measurement fails its translation: the app logs it and stays
                // on the files page, with the project as it was.
                File.WriteAllBytes(Path.Combine(meterFolder, "broken.bin"), Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray());
                screen.Tap("Files");
                Idle();
                Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Contains("broken.bin")), TimeSpan.FromSeconds(10)));
                screen.Tap("Download all");
                // The download itself succeeds, as the row's downloaded flag shows, before the
                // translation fails.
                Assert.True(main.RunUntil(() => screen.Render().Any(l => l.Contains("broken.bin | 300 bytes | downloaded: True")), TimeSpan.FromSeconds(10)));
                Idle();
                Assert.IsType<DosimeterFilePage>(Front);
                Assert.Equal(2, panel.CurrentProject.Files.Count);
            }
        }

        [Fact]
        public void ARecordTappedOnTheOpenFilesPageOpensTheSameWayAndOneWithoutASelGetsAnInvalidLav()
        {
            var screen = Start();
            var older = Path.Combine(_folder, "10042_0001.bin");
            var newer = Path.Combine(_folder, "10042_0002.bin");
            Directory.CreateDirectory(_folder);
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            // The older file has a full 3600 s run with its levels, which gives a valid SEL and
            // LAV.
            MeasurementFile.Write(older, "M730", "10042", "2.0.0", start, start.AddSeconds(3600), 3600, 80, 3, 80, 85);
            // The newer file holds only an Overall block with its times and a 60 s run time, so no
            // SEL can be worked out and both values read Invalid.
            File.WriteAllBytes(newer, SpartanFile(
                Block(BlockTagSpartan.Overall, 1, new OverallDataSpartan_t { startTime = 1772500000, stopTime = 1772500060, runTime = 60 })));
            // Both files are translated through TranslateManager and their records are put into
            // one list, older first.
            var records = new[] { older, newer }.SelectMany(f => TranslateManager.Instance.TranslateBinaryData(TranslateType.Spartan, f, false, false, false).Item2).ToList();

            // Sending OpenDataFileSuccess with the records makes the app open them on
            // OpenFilesPage, which first shows the newer record with its Invalid values.
            Messenger.Default.Send(new MessagePayload(this, Messages.OpenDataFileSuccess, records));
            Idle();
            Assert.IsType<OpenFilesPage>(Front);
            Assert.Contains("LAV: Invalid", Numbers(screen));
            Assert.Contains("SEL: Invalid", Numbers(screen));

            screen.Tap("item 0");
            Idle();
            var numbers = Numbers(screen);
            Assert.Contains("Total time: 3600", numbers);
            // For the 3600 s run written with 80, SEL = round(80 + 10·log10(3600), 1) =
            // round(115.56, 1) = 115.6, and LAV = 115.6 + 27.09 = 142.7 dB.
            Assert.Contains($"LAV: {Math.Round(80 + 10 * Math.Log10(3600), 1) - 30 * Math.Log10(3600 / 28800.0):F1} dB", numbers);
            // Only one LAV line may appear, so the page shows the numbers of the tapped record
            // alone.
            Assert.Single(numbers.Split('\n'), l => l.StartsWith("LAV"));
        }

        [Fact]
        public void An831CFileIsTranslatedForItsModelThroughTheSlmBlockParserWithItsBlockTagsKept()
        {
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "10043_0001.bin");
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            MeasurementFile.Write(path, "M831C", "10043", "2.0.0", start, start.AddSeconds(90), 90, 66.25f, 3, 80, 85);
            BrireTo.SDK.TelvoTec.Core.ServiceLocator.Instance.Register<BrireTo.SDK.TelvoTec.Interface.ICompanyMapper>(new BrireTo.SDK.TelvoTec.Core.CompanyMapper());
            BrireTo.SDK.TelvoTec.Core.ServiceLocator.Instance.Register<BrireTo.SDK.TelvoTec.Interface.IJobMapper>(new BrireTo.SDK.TelvoTec.Core.JobMapper());

            var record = Assert.IsType<SlmRecord>(Assert.Single(new BrireTo.SDK.VelveDor.Conversion.SpartanConverter()
                .ConvertSpartanData(new FileInfo(path), false, "M831C", false, DownloadCause.Manual, "10043", start)));
            // 66.25 is exact in binary floating point, so the Leq can be compared for equality;
            // the start is checked as Unix seconds.
            Assert.Equal(((uint)new DateTimeOffset(start).ToUnixTimeSeconds(), 90u, 66.25f), (record.StartTimeSeconds, record.RunTimeSeconds, record.Leq));
            // The record keeps the file's block tags, the run block and then the overall block.
            Assert.Equal(new[] { BlockTag.MT_Run, BlockTag.MT_Overall }, record.MetaBlockList.Select(b => b.BlockTag));
            // Offsets count from the start of the file, so the first block comes right after the
            // file header and the SLM record header.
            Assert.Equal(FileUtilities.FileHeaderSize + Marshal.SizeOf<SlmRecordHeader_t>(), record.MetaBlockList[0].Offset);
            Assert.Contains("SEL: Invalid", MobileFileHandler.Describe(record));
        }

        // The translators' rules, on small files made here.

        [Fact]
        public void TheReaderUsesTheSizesOfTheHeaderAndBlockStructuresAndABlockRunningPastTheFileIsAParseError()
        {
            // The file header's 32 bytes are 16 bytes, three 4-byte ints and the CRC; the block
            // header's 12 are tag, version and length; the footer's 8 are the CRC and the negated
            // tag, as the helpers below write them.
            Assert.Equal((32, 12, 8), (SpartanRecordParser.FileHeaderSize, SpartanRecordParser.BlockHeaderSize, SpartanRecordParser.BlockFooterSize));
            var overall = Block(BlockTagSpartan.Overall, 1, new OverallDataSpartan_t { startTime = 100, stopTime = 160, runTime = 60 });
            var bytes = SpartanFile(overall, Block(BlockTagSpartan.Ln, 1, new byte[40]));
            // the second block claims more data than the file holds
            BitConverter.GetBytes(400).CopyTo(bytes, 32 + overall.Length + 8);

            var reply = Translate(bytes, out var record);
            Assert.Equal(ServiceResponse.SuccessWithParseError, reply.Response);
            Assert.Contains("Bad block header", reply.Message);
            // The overall block that comes before the bad one is still read into the record.
            Assert.Equal((100u, 60u), (record.StartTimeSeconds, record.RunTimeSeconds));
        }

        [Fact]
        public void ABlockWithAWrongCrcIsKeptAsAParseErrorAndABlockOfNoKnownKindIsKeptRaw()
        {
            var overall = Block(BlockTagSpartan.Overall, 1, new OverallDataSpartan_t { startTime = 100, stopTime = 160, runTime = 60 });
            // 0x40 is used as a tag that has no parser, and its five data bytes must come back
            // unchanged.
            var unknown = Block((BlockTagSpartan)0x40, 1, new byte[] { 1, 2, 3, 4, 5 });
            var bytes = SpartanFile(overall, unknown);
            // A block's footer is its CRC followed by the negated tag, so the last 8 bytes of the
            // overall block begin with the CRC.
            bytes[32 + overall.Length - 8] ^= 0xFF;   // the overall block's CRC

            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "crc.bin");
            File.WriteAllBytes(path, bytes);
            var translator = new SpartanTranslator(null, null);
            var reply = translator.TranslateFileComplete(path).Item1;
            Assert.Equal(ServiceResponse.SuccessWithParseError, reply.Response);
            // The error names the block and its offset, 32, which is the first byte after the file
            // header.
            Assert.Contains("Block Overall at 32: the CRC does not match the data.", reply.Message);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, translator.FileTranslation.Blocks.Single(b => b.Tag == (BlockTagSpartan)0x40).Data);
            // Even with its CRC wrong, the overall block's start time is still used for the
            // record.
            Assert.Equal(100u, translator.FileTranslation.Records.Single().StartTimeSeconds);
        }

        [Fact]
        public void EachBlockVersionIsReadByTheParserOfTheHighestVersionNotAboveItAndBadlyLaidOutDataIsAParseError()
        {
            // Version 5, which has no parser of its own, goes to the highest one not above it, V2;
            // a tag with no parser gives null.
            Assert.IsType<SpartanOverallParserV1>(SpartanRecordParser.For(BlockTagSpartan.Overall, 1));
            Assert.IsType<SpartanOverallParserV2>(SpartanRecordParser.For(BlockTagSpartan.Overall, 2));
            Assert.IsType<SpartanOverallParserV2>(SpartanRecordParser.For(BlockTagSpartan.Overall, 5));
            Assert.Null(SpartanRecordParser.For(BlockTagSpartan.Notes, 1));

            // The data is 43 bytes with 500 at the start; that length does not fit the
            // time-history layout, so the block is reported and no entry is kept.
            var history = new byte[2 * 20 + 3];
            BitConverter.GetBytes(500u).CopyTo(history, 0);
            var reply = Translate(SpartanFile(Block(BlockTagSpartan.TimeHist, 1, history)), out var record);
            Assert.Equal(ServiceResponse.SuccessWithParseError, reply.Response);
            Assert.Contains("Block TimeHist version 1 at 32: 43 bytes are not laid out as the block is.", reply.Message);
            Assert.Empty(record.TimeHistory);
        }

        [Fact]
        public void AnHvm200FileIsTranslatedForItsModelIntoARecordOfItsSetUpAndSamples()
        {
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "20042_0003.bin");
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            MeasurementFile.Write(path, "HVM200", "20042", "2.0.0", start, start.AddSeconds(4), 3, 120, 3, 80, 85);
            BrireTo.SDK.TelvoTec.Core.ServiceLocator.Instance.Register<BrireTo.SDK.TelvoTec.Interface.ICompanyMapper>(new BrireTo.SDK.TelvoTec.Core.CompanyMapper());
            BrireTo.SDK.TelvoTec.Core.ServiceLocator.Instance.Register<BrireTo.SDK.TelvoTec.Interface.IJobMapper>(new BrireTo.SDK.TelvoTec.Core.JobMapper());

            var record = Assert.IsType<HvmRecord>(Assert.Single(new BrireTo.SDK.VelveDor.Conversion.SpartanConverter()
                .ConvertSpartanData(new FileInfo(path), false, "HVM200", false, DownloadCause.Manual, "20042", start)));
            Assert.Equal(("HVM200", "20042", "20042_0003.bin", "3", OperatingMode.HandArm), (record.Model, record.SerialNumber, record.FileName, record.FileRegNum, record.Mode));
            // The stop time is 4 s after the start but the run time argument is 3, and both
            // Duration and RunTimeSeconds follow the run time.
            Assert.Equal((start, (uint)new DateTimeOffset(start).ToUnixTimeSeconds(), 3u, 3u), (record.MeasStartTime, record.StartTimeSeconds, record.Duration, record.RunTimeSeconds));
            // There is one timestamp a second, three in all for the 3 s run.
            Assert.Equal(new[] { start, start.AddSeconds(1), start.AddSeconds(2) }, record.TimeStamp);
            var sample = record.HVMSampleData[2];
            // With X, Y and Z all 1, the sum is the vector sum √(1² + 1² + 1²) = √3.
            Assert.Equal((start.AddSeconds(2), 1f, 1f, 1f, (float)Math.Sqrt(3), 1.41f, false), (sample.Time, sample.X, sample.Y, sample.Z, sample.Sum, sample.PeakZ, sample.Overload));
            Assert.Empty(record.Overloads);
            // The description shows the Leq as Invalid, followed by a line end.
            Assert.Contains("Leq: Invalid\n", MobileFileHandler.Describe(record));
        }

        [Fact]
        public void AVibrationFileCutShortOrOfGarbageIsABadFileFormatWithNoRecord()
        {
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "20042_0001.bin");
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            MeasurementFile.Write(path, "HVM200", "20042", "2.0.0", start, start.AddSeconds(2), 2, 120, 3, 80, 85);
            var bytes = File.ReadAllBytes(path);

            // With 36 bytes cut off, the sample count no longer fits the file, which the message
            // reports as holding 1; no record is made.
            File.WriteAllBytes(path, bytes.Take(bytes.Length - 36).ToArray());
            var cut = new HvmTranslator(null, null).TranslateFileComplete(path);
            Assert.Equal(ServiceResponse.BadFileFormat, cut.Item1.Response);
            Assert.EndsWith("samples and holds 1.", cut.Item1.Message);
            Assert.Null(cut.Item2);

            // Cutting only 3 bytes leaves part of a sample, which is still a bad format.
            File.WriteAllBytes(path, bytes.Take(bytes.Length - 3).ToArray());
            Assert.Equal(ServiceResponse.BadFileFormat, new HvmTranslator(null, null).TranslateFileComplete(path).Item1.Response);

            // A file of one repeated byte fails at the version check, and the message names the
            // file and the version read from it.
            File.WriteAllBytes(path, Enumerable.Repeat((byte)0x41, bytes.Length).ToArray());
            var garbage = new HvmTranslator(null, null).TranslateFileComplete(path);
            Assert.Equal((ServiceResponse.BadFileFormat, "20042_0001.bin: file version 16705 is not read."), (garbage.Item1.Response, garbage.Item1.Message));
            Assert.Null(garbage.Item2);
        }

        [Fact]
        public void ChartDataGoesInBlocksOfTheBlockSizeAndPastTheSkipThresholdOnlyEveryNthTime()
        {
            var scripts = new List<string>();
            var chart = new RecordingChart(2, scripts);
            // With block size 2 and the 3 passed here, the five times are thinned to 1, 3 and 5,
            // which are sent as [1,3] and then [5].
            chart.AddTimes(new List<double> { 1, 2, 3, 4, 5 }, 3);
            // All three thumb rows are kept and split into blocks of two, and a null value is
            // written as null.
            chart.AddThumb(new List<double?[]> { new double?[] { 70, null }, new double?[] { 71, 72 }, new double?[] { 73, 74 } });
            Assert.Equal(new[] { "addTimes([1.0,3.0])", "addTimes([5.0])", "addThumb([[70.0,null],[71.0,72.0]])", "addThumb([[73.0,74.0]])" }, scripts);
        }

        private class RecordingChart : BrireTo.SDK.LorvaDex.Base.ChartDataInteropBase
        {
            private readonly List<string> _scripts;

            /// <summary>
            /// The block size goes to the base class, and the list is shared with the test so it
            /// can read what was sent.
            /// </summary>
            public RecordingChart(int blockSize, List<string> scripts) : base(blockSize) => _scripts = scripts;

            /// <summary>
            /// Scripts are recorded instead of run, so no web view is needed.
            /// </summary>
            protected override void ExecuteScriptAsync(string script) => _scripts.Add(script);
        }

        private ServiceReply Translate(byte[] bytes, out SpartanRecord record)
        {
            // A new name for each call keeps the files written by one test apart.
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(path, bytes);
            var result = new SpartanTranslator(null, null).TranslateFileComplete(path);
            // When translation yields no result the record is null; otherwise exactly one record
            // is expected.
            record = (SpartanRecord)result.Item2?.RecordList.Single().Record;
            return result.Item1;
        }

        /// <summary>
        /// A block as the meter writes it: header, data, footer with the data's CRC.
        /// </summary>
        private static byte[] Block<T>(BlockTagSpartan tag, int version, T value) where T : struct
        {
            // The array is sized to the struct's marshalled size and pinned so StructureToPtr can
            // write into it, and the handle is freed right after.
            var data = new byte[Marshal.SizeOf<T>()];
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            handle.Free();
            return Block(tag, version, data);
        }

        private static byte[] Block(BlockTagSpartan tag, int version, byte[] data)
        {
            // The start tag is the block tag offset by StartTagSeed, and the footer stores its
            // negation.
            int startTag = (int)BlockTagSpartan.StartTagSeed + (int)tag;
            // The start tag, version and length come as 4-byte ints (12 bytes), then the data, its
            // CRC-32 and the negated start tag (8 bytes); a block with 4 data bytes is 24 bytes in
            // all.
            return new[] { startTag, version, data.Length }.SelectMany(BitConverter.GetBytes).Concat(data)
                .Concat(BitConverter.GetBytes(Crc32.HashToUInt32(data))).Concat(BitConverter.GetBytes(-startTag)).ToArray();
        }

        /// <summary>
        /// A file of the blocks: the file header (name, tag, version, size, CRC of the blocks).
        /// </summary>
        private static byte[] SpartanFile(params byte[][] blocks)
        {
            var data = blocks.SelectMany(b => b).ToArray();
            // Sixteen zero bytes, then 0, 1 and the total size 32 + data length, then the CRC of
            // all blocks, give the 32 bytes asserted as FileHeaderSize.
            var header = new byte[16].Concat(new[] { 0, 1, 32 + data.Length }.SelectMany(BitConverter.GetBytes))
                .Concat(BitConverter.GetBytes(Crc32.HashToUInt32(data)));
            return header.Concat(data).ToArray();
        }
    }
}
