// Stand-in for the data file a meter writes when a run is stopped, in the layout the app's
// translator for the meter's model reads (003), built from the structures 003 and 010 declare:
//
// Dosimeters (M730, Mx21; read by SpartanTranslator):
//   FileInfoHeaderSpartan_t  name, tag 0, version 1, size (header + blocks), CRC-32 of the blocks
//   then blocks, each BlockHeaderSpartan_t (StartTagSeed + tag, version, data length), the data,
//   BlockFooterSpartan_t (CRC-32 of the data, -start tag); version 1 unless said:
//     DeviceInfo    DeviceInfoSpartan_t    serial number, model, firmware version
//     Overall       OverallDataSpartan_t   start and stop time (seconds since 1970, UTC), run time
//                                          (seconds), time zone, model
//     Overall v2    ModifiedDataSpartan_t  the levels: LAeq and LAF max at the level, the sound
//                                          exposure level (LAeq + 10 log10 run time), run time
//     TimeHist      one entry a second of the run (SpartanTimeHistParserV1): start, length (1 s),
//                                          LAeq, LAS max, LC peak at the level
//     MeasSettings  MeasSettingsSpartan_t  exchange rate, threshold, criterion from the settings
//     Ln            LnDataSpartan_t        every Ln at the level (a steady level has all Ln equal)
//     SoundRecords  with a sound asked for: one recording (SpartanSoundRecordParserV1), "SREC0001.PCM"
//                   from the run's start, a 1 kHz tone at the level (0 dB = 120 dB below full
//                   scale), 8000 Hz, 16 bits, mono, for the seconds asked or the run if shorter
//
// Sound level meters (831A, 831C; read by SlmTranslator):
//   160-byte file header whose bytes 128-135 hold the address of the record header (big-endian),
//   SlmRecordHeader_t (record length, address after the record), then the record's blocks, each a
//   64-bit tag, a 64-bit block length (the 16 bytes of both included) and the data:
//     MT_Run      MeasControls_t   start and end time (seconds since 1970, UTC)
//     MT_Overall  SlmDataLevels_t  the A, C levels in hundredths of a dB
//
// Human vibration meters (HVM200; read by HvmTranslator), little-endian, in the layout written at
// HvmTranslator's constructor: a 64-byte setup (model, file version 1, file register, file name,
// serial number, start time, run time, mode 0 hand-arm), one 36-byte sample a second of the run
// (its time; X, Y, Z at the level in dB re 1e-6 m/s^2, their sum, the peaks at 1.41 times each
// axis, in m/s^2; flags 0), and the stop time and number of samples.
using System;
using System.IO;
using System.IO.Hashing;
using System.Reflection;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.TelvoTec;

namespace Meter
{
    public static class MeasurementFile
    {
        private const int FirstRecordAddressOffset = 128;

        /// <summary>
        /// Writes the run's file into <paramref name="path"/>.
        /// </summary>
        public static void Write(string path, string model, string serial, string firmware, DateTime startUtc, DateTime stopUtc,
            uint runSeconds, float level, int exchangeRate, float threshold, float criterion, double soundSeconds = 0)
        {
            byte[] bytes = IsSlm(model)
                ? Slm(startUtc, stopUtc, level)
                : IsHvm(model)
                ? Hvm(Path.GetFileName(path), model, serial, startUtc, stopUtc, runSeconds, level)
                : Spartan(Path.GetFileName(path), model, serial, firmware, startUtc, stopUtc, runSeconds, level, exchangeRate, threshold, criterion,
                    Math.Min(soundSeconds, runSeconds));
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// The 831-kind models keep sound level meter files; the others are Spartan dosimeters.
        /// </summary>
        public static bool IsSlm(string model) => model.EndsWith("831A", StringComparison.OrdinalIgnoreCase) || model.EndsWith("831C", StringComparison.OrdinalIgnoreCase);

        public static bool IsHvm(string model) => model.Contains("HVM", StringComparison.OrdinalIgnoreCase);

        private static uint Seconds(DateTime utc) => (uint)(utc - DateTime.UnixEpoch).TotalSeconds;

        private static byte[] Spartan(string name, string model, string serial, string firmware, DateTime startUtc, DateTime stopUtc,
            uint runSeconds, float level, int exchangeRate, float threshold, float criterion, double soundSeconds)
        {
            var device = new DeviceInfoSpartan_t
            {
                SerialNumber = new String16_t { str = serial },
                Model = new String32_t { str = model },
                HWVersion = new String16_t { str = string.Empty },
                FWVersion = new String16_t { str = firmware },
                Manufacturer = new String32_t { str = string.Empty }
            };
            var levels = new ModifiedDataSpartan_t
            {
                runTime = runSeconds,
                LAeq = new LevelTs_t { level = level },
                LAFmax = new LevelTs_t { level = level },
                SEF = new LevelTs_t { level = runSeconds > 0 ? level + 10 * (float)Math.Log10(runSeconds) : SPLConstants.INVALID_MEAS_FLOAT }
            };
            var history = new MemoryStream();
            for (uint second = 0; second < runSeconds; second++)
            {
                history.Write(BitConverter.GetBytes(Seconds(startUtc) + second));
                history.Write(BitConverter.GetBytes(1u));
                foreach (float value in new[] { level, level, level })
                    history.Write(BitConverter.GetBytes(value));
            }

            var overall = new OverallDataSpartan_t
            {
                startTime = Seconds(startUtc),
                stopTime = Seconds(stopUtc),
                runTime = runSeconds,
                TimeZone = "UTC",
                Model = SpartanModelType.DB_730
            };
            var settings = new MeasSettingsSpartan_t { exchangeRate = exchangeRate, threshold = threshold, criterion = criterion };
            var ln = new LnDataSpartan_t { LnCfgIndex = new int[SizeConst(nameof(LnDataSpartan_t.LnCfgIndex))], Ln = new float[SizeConst(nameof(LnDataSpartan_t.Ln))] };
            Array.Fill(ln.Ln, level);

            using (var blocks = new MemoryStream())
            {
                SpartanBlock(blocks, BlockTagSpartan.DeviceInfo, Bytes(device));
                SpartanBlock(blocks, BlockTagSpartan.Overall, Bytes(overall));
                SpartanBlock(blocks, BlockTagSpartan.Overall, Bytes(levels), 2);
                SpartanBlock(blocks, BlockTagSpartan.TimeHist, history.ToArray());
                SpartanBlock(blocks, BlockTagSpartan.MeasSettings, Bytes(settings));
                SpartanBlock(blocks, BlockTagSpartan.Ln, Bytes(ln));
                if (soundSeconds > 0)
                    SpartanBlock(blocks, BlockTagSpartan.SoundRecords, Sound(startUtc, level, soundSeconds));
                byte[] data = blocks.ToArray();
                var header = new FileInfoHeaderSpartan_t
                {
                    name = name.Length > 15 ? name.Substring(0, 15) : name,
                    tag = 0,
                    ver = 1,
                    size = Marshal.SizeOf<FileInfoHeaderSpartan_t>() + data.Length,
                    crc = unchecked((int)Crc32.HashToUInt32(data))
                };
                return Concat(Bytes(header), data);
            }
        }

        /// <summary>
        /// The length of an array of the Ln structure as its layout fixes it.
        /// </summary>
        private static int SizeConst(string field) =>
            typeof(LnDataSpartan_t).GetField(field).GetCustomAttribute<MarshalAsAttribute>().SizeConst;

        private static void SpartanBlock(Stream stream, BlockTagSpartan tag, byte[] data, int version = 1)
        {
            int startTag = (int)BlockTagSpartan.StartTagSeed + (int)tag;
            stream.Write(Bytes(new BlockHeaderSpartan_t { starttag = startTag, ver = version, length = data.Length }));
            stream.Write(data);
            stream.Write(Bytes(new BlockFooterSpartan_t { crc = unchecked((int)Crc32.HashToUInt32(data)), endtag = -startTag }));
        }

        private static byte[] Sound(DateTime startUtc, float level, double seconds)
        {
            const int rate = 8000;
            double amplitude = short.MaxValue * Math.Pow(10, (level - 120) / 20);
            var samples = new MemoryStream();
            for (int i = 0; i < (int)(seconds * rate); i++)
                samples.Write(BitConverter.GetBytes((short)Math.Round(amplitude * Math.Sin(2 * Math.PI * 1000 * i / rate))));
            var header = new MemoryStream();
            byte[] name = new byte[16];
            System.Text.Encoding.ASCII.GetBytes("SREC0001.PCM").CopyTo(name, 0);
            header.Write(name);
            header.Write(BitConverter.GetBytes(Seconds(startUtc)));
            header.Write(BitConverter.GetBytes(rate));
            header.Write(BitConverter.GetBytes((short)16));
            header.Write(BitConverter.GetBytes((short)1));
            header.Write(BitConverter.GetBytes((int)samples.Length));
            return Concat(header.ToArray(), samples.ToArray());
        }

        private static byte[] Hvm(string name, string model, string serial, DateTime startUtc, DateTime stopUtc, uint runSeconds, float level)
        {
            var file = new MemoryStream();
            var writeTextField = new Action<string>(value =>
            {
                byte[] field = new byte[16];
                System.Text.Encoding.ASCII.GetBytes(value.Length > 16 ? value.Substring(0, 16) : value).CopyTo(field, 0);
                file.Write(field);
            });
            writeTextField(model);
            file.Write(BitConverter.GetBytes((ushort)1));
            file.Write(BitConverter.GetBytes(ushort.TryParse(Path.GetFileNameWithoutExtension(name).Split('_')[^1], out ushort register) ? register : (ushort)0));
            writeTextField(name);
            writeTextField(serial);
            file.Write(BitConverter.GetBytes(Seconds(startUtc)));
            file.Write(BitConverter.GetBytes(runSeconds));
            file.Write(BitConverter.GetBytes(0));
            float axis = (float)(1e-6 * Math.Pow(10, level / 20));
            for (uint second = 0; second < runSeconds; second++)
            {
                file.Write(BitConverter.GetBytes(Seconds(startUtc) + second));
                foreach (float value in new[] { axis, axis, axis, axis * (float)Math.Sqrt(3), axis * 1.41f, axis * 1.41f, axis * 1.41f })
                    file.Write(BitConverter.GetBytes(value));
                file.Write(BitConverter.GetBytes(0));
            }
            file.Write(BitConverter.GetBytes(Seconds(stopUtc)));
            file.Write(BitConverter.GetBytes(runSeconds));
            return file.ToArray();
        }

        private static byte[] Slm(DateTime startUtc, DateTime stopUtc, float level)
        {
            var controls = new MeasControls_t { StartTime = Seconds(startUtc), EndTime = Seconds(stopUtc) };
            int hundredths = (int)Math.Round(level * 100);
            var levels = new SlmDataLevels_t
            {
                A = new SlmDataLevels_t.IntLevel { Int = hundredths },
                C = new SlmDataLevels_t.IntLevel { Int = hundredths }
            };
            byte[] record = Concat(SlmBlock(BlockTag.MT_Run, Bytes(controls)), SlmBlock(BlockTag.MT_Overall, Bytes(levels)));

            int headerAt = FileUtilities.FileHeaderSize;
            int recordAt = headerAt + Marshal.SizeOf<SlmRecordHeader_t>();
            byte[] fileHeader = new byte[FileUtilities.FileHeaderSize];
            byte[] address = BitConverter.GetBytes((ulong)headerAt);
            Array.Reverse(address);
            Array.Copy(address, 0, fileHeader, FirstRecordAddressOffset, address.Length);
            var recordHeader = new SlmRecordHeader_t
            {
                SLMRecordLength = record.Length,
                Attributes = new byte[8],
                NextRecordAddress = recordAt + record.Length
            };
            return Concat(Concat(fileHeader, Bytes(recordHeader)), record);
        }

        private static byte[] SlmBlock(BlockTag tag, byte[] data)
        {
            byte[] head = Concat(BitConverter.GetBytes((ulong)tag), BitConverter.GetBytes((ulong)(16 + data.Length)));
            return Concat(head, data);
        }

        private static byte[] Bytes<T>(T value)
        {
            byte[] bytes = new byte[Marshal.SizeOf<T>()];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            return bytes;
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            byte[] all = new byte[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }
    }
}
