/*
 * Plays a measurement's sound recording through the app's screen, then checks the layers beneath
 * it. These are the parser of the sound-records block, WaveWriter's header, the converter that
 * writes recordings as numbered wave files, and MobileWavePlayer's length and long playback. The
 * screen test starts the app as the phone does, writes two measurement files, and translates them
 * into records. It sends the records in an OpenDataFileSuccess message and reads the rendered
 * screen text. The block tests build recordings byte by byte with Recording and feed them to the
 * parser through Parse.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BrireTo.SDK.LDTranslateManagerStd;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.TelvoTec;
using DrariTec.Utilities;
using DrariTec.Views;
using GalaSoft.MvvmLight.Messaging;
using Meter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// The sound recording of an open measurement played on the phone; and the rules of its
    /// reading and of its conversion to a wave file.
    /// </summary>
    public class SoundTests : IDisposable
    {
        /// <summary>
        /// Not every test creates this folder, so Dispose deletes it only if it exists.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-sound-" + Guid.NewGuid().ToString("N"));
        private Phone.MainThread main;
        private App app;

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Settles the main thread and brings the front page forward before rendering, so the text
        /// reflects the latest touch.
        /// </summary>
        private string ScreenText(Phone.Screen screen)
        {
            main.RunUntilIdle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(5));
            screen.ShowFront();
            return string.Join("\n", screen.Render());
        }

        [Fact]
        public void TheOpenMeasurementPlaysItsRecordingToTheEndAndAFileWithoutOneHasNothingToPlay()
        {
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Reset();
            main = Phone.PhoneForms.Init();
            Phone.PhoneServices.Register();
            // Set before the App is built, so exported wave files land under this test's folder.
            GeneralUtilities.PersistenceFolder = _folder;
            app = new App();
            Phone.Program.Lifecycle(app, "SendStart");
            var screen = new Phone.Screen(app);
            Directory.CreateDirectory(_folder);
            // Fixed UTC start; the second file starts one hour later.
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            var silent = Path.Combine(_folder, "10042_0001.bin");
            var recorded = Path.Combine(_folder, "10042_0002.bin");
            MeasurementFile.Write(silent, "M730", "10042", "2.0.0", start, start.AddSeconds(60), 60, 70, 3, 80, 85);
            // Both files belong to meter 10042. The second call passes one more argument, and this
            // file is the one the screen later shows with a single recording.
            MeasurementFile.Write(recorded, "M730", "10042", "2.0.0", start.AddHours(1), start.AddHours(1).AddSeconds(60), 60, 70, 3, 80, 85, 2);
            var records = new[] { silent, recorded }.SelectMany(f => TranslateManager.Instance.TranslateBinaryData(TranslateType.Spartan, f, false, false, false).Item2).ToList();

            // Sending the translated records with OpenDataFileSuccess opens them as if a file had
            // been chosen.
            Messenger.Default.Send(new MessagePayload(this, Messages.OpenDataFileSuccess, records));
            var shown = ScreenText(screen);
            Assert.Contains("Sound recordings: 1", shown);
            Assert.Contains("picker: recordings = Recording 1", shown);
            // The shown measurement has one recording of 2.0 s and starts Stopped.
            Assert.Contains("Total time: 2.0 s", shown);
            Assert.Contains("State: Stopped", shown);

            screen.Tap("Play");
            // Within 3 s the player must be playing with its position past 0.0 s, and within 4
            // more seconds it must stop at the end of the 2 s sound.
            Assert.True(main.RunUntil(() => ScreenText(screen).Contains("State: Playing") && !ScreenText(screen).Contains("Position: 0.0 s"), TimeSpan.FromSeconds(3)));
            Assert.True(main.RunUntil(() => ScreenText(screen).Contains("State: Stopped"), TimeSpan.FromSeconds(4)));
            // Playing exported exactly one wave file with this name into Documents/Files.
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "Documents", "Files"), "10042_0002_SREC1_1.wav"));

            // Item 0 is the file without a recording: it lists none, and Play leaves the state
            // Stopped.
            screen.Tap("item 0");
            shown = ScreenText(screen);
            Assert.Contains("Sound recordings: 0", shown);
            Assert.Contains("picker: recordings = (none) []", shown);
            screen.Tap("Play");
            Assert.Contains("State: Stopped", ScreenText(screen));
        }

        [Fact]
        public void APlaybackOfMoreThanAMinutePlaysToItsEnd()
        {
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "long.wav");
            // Mono, 8 Hz, 8 bits gives 8 bytes per second, so 61 * 8 bytes make 61 s of sound,
            // just over a minute.
            using (var wave = new WaveWriter(1, 8, 8, path))
            {
                wave.WriteData(new byte[61 * 8], 0, 61 * 8);
            }
            var player = new MobileWavePlayer();
            using (var source = File.OpenRead(path))
            {
                // The source is closed right after Init, so the player must not depend on reading
                // it later.
                player.Init(source, false);
            }
            var ended = new System.Threading.ManualResetEventSlim();
            player.PlaybackStopped += (s, e) => ended.Set();

            // Play is async void: its failure would fail this test once it ends.
            player.Play();
            // 70 s allows a 9 s margin over the 61 s sound.
            Assert.True(ended.Wait(TimeSpan.FromSeconds(70)));
            Assert.Equal(LDPlaybackState.Stopped, player.PlaybackState);
        }

        // The rules of the reading and of the conversion.

        /// <summary>
        /// One recording of the sound-records block: its 32-byte header and its samples.
        /// </summary>
        private static byte[] Recording(string name, uint start, int rate, short bits, short channels, byte[] samples)
        {
            // Layout: a 16-byte zero-padded ASCII name, then start, rate, bits, channels and
            // sample byte count, making 16+4+4+2+2+4 = 32 bytes. A name longer than 16 bytes makes
            // CopyTo throw.
            var bytes = new MemoryStream();
            var named = new byte[16];
            Encoding.ASCII.GetBytes(name).CopyTo(named, 0);
            bytes.Write(named);
            bytes.Write(BitConverter.GetBytes(start));
            bytes.Write(BitConverter.GetBytes(rate));
            bytes.Write(BitConverter.GetBytes(bits));
            bytes.Write(BitConverter.GetBytes(channels));
            bytes.Write(BitConverter.GetBytes(samples.Length));
            bytes.Write(samples);
            return bytes.ToArray();
        }

        /// <summary>
        /// Concatenates the recordings into one sound-records block and parses it into record.
        /// </summary>
        private static ParseResult Parse(SpartanRecord record, params byte[][] recordings) =>
            new SpartanSoundRecordParserV1().Parse(record, new SpartanBlock(BlockTagSpartan.SoundRecords, 1, 0, recordings.SelectMany(r => r).ToArray()));

        [Fact]
        public void RecordingsOfOneNumberMakeOneSoundRecordEachReadingItsOwnSamplesAndABadRecordingIsAParseError()
        {
            var record = new SpartanRecord();
            var first = Enumerable.Range(0, 8000).Select(i => (byte)i).ToArray();
            var second = Enumerable.Range(0, 4000).Select(i => (byte)(i * 3)).ToArray();
            var other = new byte[] { 9, 9, 9, 9 };
            // Two pieces of SREC0001 surround one SREC0002, to show that pieces are grouped by
            // number and not by adjacency.
            Assert.Equal(ParseResult.Success, Parse(record,
                Recording("SREC0001.PCM", 1000, 4000, 16, 1, first),
                Recording("SREC0002.PCM", 2000, 1000, 16, 2, other),
                Recording("SREC0001.PCM", 1002, 2000, 8, 1, second)));

            Assert.Equal(new[] { 1, 2 }, record.SoundRecords.Select(s => s.Number));
            var one = record.SoundRecords[0];
            // The start time is the first piece's start, read as Unix seconds.
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1000).UtcDateTime, one.StartTime);
            // 8000 bytes at 16-bit mono are 4000 samples, which is 1.0 s at 4000 Hz. 4000 bytes at
            // 8-bit are 4000 samples, which is 2.0 s at 2000 Hz.
            Assert.Equal(1.0 + 2.0, one.Duration);
            Assert.Equal(new[] { first, second }, one.Recordings.Select(r => r.Data));
            Assert.Equal((4000, 4000), (one.Recordings[0].NumSamples, one.Recordings[1].NumSamples));
            Assert.Equal(other, record.SoundRecords[1].Recordings[0].Data);
            // 4 bytes of 16-bit stereo is one sample: 4 / (2 * 2).
            Assert.Equal(1, record.SoundRecords[1].Recordings[0].NumSamples);

            var untouched = new SpartanRecord();
            // A name outside the SREC...PCM pattern, samples one byte short, and a header cut at
            // 20 of its 32 bytes are each a parse error. None of them adds a sound record.
            Assert.Equal(ParseResult.ParseError, Parse(untouched, Recording("NOTE0001.TXT", 1000, 4000, 16, 1, other)));
            var cut = Recording("SREC0003.PCM", 1000, 4000, 16, 1, first);
            Assert.Equal(ParseResult.ParseError, Parse(untouched, cut.Take(cut.Length - 1).ToArray()));
            Assert.Equal(ParseResult.ParseError, Parse(untouched, cut.Take(20).ToArray()));
            Assert.Empty(untouched.SoundRecords);
        }

        [Fact]
        public void TheWaveHeaderGivesTheFormatAndTheSizesOfTheDataWritten()
        {
            var path = Path.Combine(Directory.CreateDirectory(_folder).FullName, "tone.wav");
            var data = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            using (var wave = new WaveWriter(2, 22050, 16, path))
            {
                // Two writes append, so the data chunk holds all 100 bytes in order.
                wave.WriteData(data, 0, 60);
                wave.WriteData(data, 60, 40);
            }

            var bytes = File.ReadAllBytes(path);
            Assert.Equal(44 + 100, bytes.Length);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(bytes, 0, 4));
            // The RIFF size counts everything after its first 8 bytes.
            Assert.Equal(bytes.Length - 8, BitConverter.ToInt32(bytes, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(bytes, 8, 8));
            // The fmt chunk is 16 bytes long, with PCM format 1, 2 channels and 22050 Hz.
            Assert.Equal((16, (short)1, (short)2, 22050), (BitConverter.ToInt32(bytes, 16), BitConverter.ToInt16(bytes, 20), BitConverter.ToInt16(bytes, 22), BitConverter.ToInt32(bytes, 24)));
            // Byte rate is 22050 * 2 channels * 2 bytes = 88200, and block align is 2 * 2 = 4.
            Assert.Equal((22050 * 4, (short)4, (short)16), (BitConverter.ToInt32(bytes, 28), BitConverter.ToInt16(bytes, 32), BitConverter.ToInt16(bytes, 34)));
            Assert.Equal("data", Encoding.ASCII.GetString(bytes, 36, 4));
            Assert.Equal(100, BitConverter.ToInt32(bytes, 40));
            Assert.Equal(data, bytes.Skip(44));
        }

        [Fact]
        public void RecordingsAreWrittenAsWaveFilesNumberedInTurnWithTheirTimeStampsAndThePlayerTakesTheirLength()
        {
            var record = new SpartanRecord();
            // At 8000 Hz 16-bit mono, 16000 bytes are 1.0 s, 8000 bytes are 0.5 s and 4000 bytes
            // are 0.25 s.
            Parse(record,
                Recording("SREC0001.PCM", 1000, 8000, 16, 1, new byte[16000]),
                Recording("SREC0001.PCM", 1001, 8000, 16, 1, new byte[8000]),
                Recording("SREC0002.PCM", 2000, 8000, 16, 1, new byte[4000]));
            GeneralUtilities.PersistenceFolder = _folder;
            var store = new DataStoreProvider(new MetadataOnlyPathProvider(), null);

            // The converter numbers every piece it writes in turn across all sound records, and
            // gives each the next given time stamp.
            var converter = new SpartanSoundRecordConverter(store, "run", true, new[] { "a", "b", "c" });
            var written = record.SoundRecords.Select(s => JObject.Parse(JsonConvert.SerializeObject(s, converter))).ToList();
            var files = written.SelectMany(w => w["Recordings"]).Select(r => ((string)r["TimeStamp"], (string)r["File"])).ToList();
            var folder = Path.Combine(_folder, "Documents", "Files");
            Assert.Equal(new[] { ("a", Path.Combine(folder, "run_1.wav")), ("b", Path.Combine(folder, "run_2.wav")), ("c", Path.Combine(folder, "run_3.wav")) }, files);
            // The first sound record's duration is 1.0 + 0.5 = 1.5 s.
            Assert.Equal((1, 1.5), ((int)written[0]["Number"], (double)written[0]["Duration"]));

            var player = new MobileWavePlayer();
            using (var wave = File.OpenRead(files[1].Item2))
                player.Init(wave, false);
            // run_2.wav holds 8000 bytes at 16000 bytes per second, which is 0.5 s.
            Assert.Equal(TimeSpan.FromSeconds(0.5), player.TotalTime);

            // A base name with a folder writes there; without export no wave is written.
            var elsewhere = Path.Combine(_folder, "elsewhere");
            // A new converter starts its numbering at 1 again. Without time stamps the TimeStamp
            // field is null.
            var one = JObject.Parse(JsonConvert.SerializeObject(record.SoundRecords[1], new SpartanSoundRecordConverter(store, Path.Combine(elsewhere, "x"), true, null)));
            Assert.Equal((null, Path.Combine(elsewhere, "x_1.wav")), ((string)one["Recordings"][0]["TimeStamp"], (string)one["Recordings"][0]["File"]));
            var none = JObject.Parse(JsonConvert.SerializeObject(record.SoundRecords[1], new SpartanSoundRecordConverter(store, "y", false, null)));
            Assert.Null(none["Recordings"][0]["File"]);
            // Without export there is no File, but NumSamples is still given: 4000 bytes / 2 =
            // 2000.
            Assert.Equal(2000, (int)none["Recordings"][0]["NumSamples"]);
            Assert.Empty(Directory.GetFiles(folder, "y*"));
        }
    }
}
