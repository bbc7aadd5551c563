// Stand-in for the data file a meter writes when a run is stopped, in the layout the app's
// translator for the meter's model reads (003), built from the structures 003 and 010 declare:
//
// Dosimeters (M730, Mx21; read by SpartanTranslator):
//   FileInfoHeaderSpartan_t  name, tag 0, version 1, size (header + blocks), CRC-32 of the blocks
//   then blocks, each BlockHeaderSpartan_t (StartTagSeed + tag, version 1, data length), the data,
//   BlockFooterSpartan_t (CRC-32 of the data, -start tag):
//     Overall       OverallDataSpartan_t   start and stop time (seconds since 1970, UTC), run time
//                                          (seconds), time zone, model
//     MeasSettings  MeasSettingsSpartan_t  exchange rate, threshold, criterion from the settings
//     Ln            LnDataSpartan_t        every Ln at the level (a steady level has all Ln equal)
//
// Sound level meters (831A, 831C; read by SlmTranslator):
//   160-byte file header whose bytes 128-135 hold the address of the record header (big-endian),
//   SlmRecordHeader_t (record length, address after the record), then the record's blocks, each a
//   64-bit tag, a 64-bit block length (the 16 bytes of both included) and the data:
//     MT_Run      MeasControls_t   start and end time (seconds since 1970, UTC)
//     MT_Overall  SlmDataLevels_t  the A, C levels in hundredths of a dB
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
        public static void Write(string path, string model, DateTime startUtc, DateTime stopUtc, uint runSeconds, float level,
            int exchangeRate, float threshold, float criterion)
        {
            byte[] bytes = IsSlm(model)
                ? Slm(startUtc, stopUtc, level)
                : Spartan(Path.GetFileName(path), model, startUtc, stopUtc, runSeconds, level, exchangeRate, threshold, criterion);
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// The 831-kind models keep sound level meter files; the others are Spartan dosimeters.
        /// </summary>
        public static bool IsSlm(string model) => model.EndsWith("831A", StringComparison.OrdinalIgnoreCase) || model.EndsWith("831C", StringComparison.OrdinalIgnoreCase);

        private static uint Seconds(DateTime utc) => (uint)(utc - DateTime.UnixEpoch).TotalSeconds;

        private static byte[] Spartan(string name, string model, DateTime startUtc, DateTime stopUtc, uint runSeconds, float level,
            int exchangeRate, float threshold, float criterion)
        {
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
                SpartanBlock(blocks, BlockTagSpartan.Overall, Bytes(overall));
                SpartanBlock(blocks, BlockTagSpartan.MeasSettings, Bytes(settings));
                SpartanBlock(blocks, BlockTagSpartan.Ln, Bytes(ln));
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

        private static void SpartanBlock(Stream stream, BlockTagSpartan tag, byte[] data)
        {
            int startTag = (int)BlockTagSpartan.StartTagSeed + (int)tag;
            stream.Write(Bytes(new BlockHeaderSpartan_t { starttag = startTag, ver = 1, length = data.Length }));
            stream.Write(data);
            stream.Write(Bytes(new BlockFooterSpartan_t { crc = unchecked((int)Crc32.HashToUInt32(data)), endtag = -startTag }));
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
