/*
 * Reads a vibration meter file whole and checks it before building anything: its size, version,
 * stated sample count, operating mode and every sample value. Only then does it build one record
 * from the set-up section, the fixed-length samples and the closing section. Any failed check
 * returns a Failure reply with no file information. Number, Text and Time decode the little-endian
 * integers, NUL-padded ASCII fields and epoch-second times that the layout is made of. The
 * resulting file information describes the whole file as a single record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Reading of a vibration meter file, in the layout written at the reader's constructor, into
    /// a record of its set-up and samples.
    /// </summary>
    public partial class HvmTranslator
    {
        const int FileVersion = 1;
        const int MachineNameLength = 16;
        const int SerialNumberOffset = 36;
        const int SerialNumberLength = 16;
        const int StartTimeOffset = 52;
        const int ModeOffset = 60;

        /// <summary>
        /// The parameterless constructor runs first, and the mappers are set after it.
        /// </summary>
        public HvmTranslator(IJobMapper jobMapper, ICompanyMapper companyMapper) : this()
        {
            JobMapper = jobMapper;
            CompanyMapper = companyMapper;
        }

        public override Tuple<ServiceReply, IDataFileInfo> TranslateFileComplete(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return Failure(ServiceResponse.BadFileName, $"File not found: {fileName}");
            }

            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return Failure(ServiceResponse.FileOpenFail, ex.Message);
            }

            string name = Path.GetFileName(fileName);
            // The bytes between the set-up section and the closing section are the samples. A
            // negative or oversized remainder, or one that is not a whole number of records (say
            // 2.5 records' worth), means the file is not in this layout.
            long dataLength = bytes.Length - SetupSize - LastSectionLength;
            if (dataLength < 0 || dataLength > MaxDataSectionSize || dataLength % RecordLength != 0)
            {
                return Failure(ServiceResponse.BadFileFormat, $"{name}: {bytes.Length} bytes are not laid out as a vibration meter's file.");
            }

            uint version = Number(bytes, FileVersionOffset, 2);
            if (version != FileVersion)
            {
                return Failure(ServiceResponse.BadFileFormat, $"{name}: file version {version} is not read.");
            }

            // Because dataLength holds whole records, the loop below from SetupSize to last reads
            // exactly count samples. The count stored 4 bytes into the closing section must agree
            // with it.
            int count = (int)(dataLength / RecordLength);
            int last = bytes.Length - LastSectionLength;
            uint stated = Number(bytes, last + 4, 4);
            if (stated != count)
            {
                return Failure(ServiceResponse.BadFileFormat, $"{name}: the file states {stated} samples and holds {count}.");
            }

            uint mode = Number(bytes, ModeOffset, 4);
            if (!Enum.IsDefined(typeof(OperatingMode), (int)mode))
            {
                return Failure(ServiceResponse.BadFileFormat, $"{name}: operating mode {mode} is not known.");
            }

            var samples = new List<H1IntervalData>(count);
            for (int offset = SetupSize; offset < last; offset += RecordLength)
            {
                var values = new float[7];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = BitConverter.ToSingle(bytes, offset + 4 + (i * BytesPerSample));
                    // The range test is written negated so that NaN, for which both comparisons
                    // are false, is rejected as well.
                    if (!(values[i] >= MeterMinFloatValue && values[i] <= MeterMaxFloatValue))
                    {
                        return Failure(ServiceResponse.BadFileFormat, $"{name}: sample {samples.Count} holds {values[i]}, outside the meter's range.");
                    }
                }

                // Each record starts with its 4-byte time, followed by seven levels spaced
                // BytesPerSample apart. Only the lowest bit of the record's final 4 bytes marks an
                // overload.
                samples.Add(new H1IntervalData
                {
                    Time = Time(Number(bytes, offset, 4)),
                    X = values[0],
                    Y = values[1],
                    Z = values[2],
                    Sum = values[3],
                    PeakX = values[4],
                    PeakY = values[5],
                    PeakZ = values[6],
                    Overload = (Number(bytes, offset + RecordLength - 4, 4) & 1) != 0
                });
            }

            // Instance state is written only here, after every check has passed, so a rejected
            // file leaves MachineName and prevRecEndTime unchanged. The end time is taken from the
            // first 4 bytes of the closing section.
            MachineName = Text(bytes, 0, MachineNameLength);
            uint start = Number(bytes, StartTimeOffset, 4);
            uint runTime = Number(bytes, RunTimeOffset, RunTimeSize);
            prevRecEndTime = Time(Number(bytes, last, 4));
            var record = new HvmRecord
            {
                Model = MachineName,
                SerialNumber = Text(bytes, SerialNumberOffset, SerialNumberLength),
                FileName = Text(bytes, FileNameIndex, FileNameLengthInBytes),
                FileRegNum = Number(bytes, FileRegisterOffset, 2).ToString(),
                Mode = (OperatingMode)mode,
                MeasStartTime = Time(start),
                StartTimeSeconds = start,
                Duration = runTime,
                RunTimeSeconds = runTime,
                // a vibration file holds no sound level
                Leq = SPLConstants.INVALID_MEAS_FLOAT,
                HVMSampleData = samples,
                TimeStamp = samples.ConvertAll(s => s.Time),
                Overloads = samples.FindAll(s => s.Overload).ConvertAll(s => s.Time)
            };
            SetFileInfo(record, fileName, bytes.Length);

            // The whole file, from byte 0 to its length, is reported as one record with no bad
            // records.
            var info = CreateDataFileInfo(0, 0, new[] { ((ILDRecord)record, 0L, (long)bytes.Length) });
            return Tuple.Create(new ServiceReply(ServiceResponse.Success, string.Empty), info);
        }

        /// <summary>
        /// The little-endian number of the given size at the offset.
        /// </summary>
        private static uint Number(byte[] bytes, int offset, int size)
        {
            // The value is built from the highest byte down, so bytes 34 12 (hex) with size 2 give
            // 0x1234. With a size above 4, the top bytes are shifted out of the uint.
            uint value = 0;
            for (int i = size - 1; i >= 0; i--)
            {
                value = (value << 8) | bytes[offset + i];
            }
            return value;
        }

        /// <summary>
        /// Reads a fixed-width ASCII field and drops the NUL padding at its end.
        /// </summary>
        private static string Text(byte[] bytes, int offset, int length) =>
            Encoding.ASCII.GetString(bytes, offset, length).TrimEnd('\0');

        /// <summary>
        /// Counts seconds from the Unix epoch and returns a UTC DateTime.
        /// </summary>
        private static DateTime Time(uint seconds) => DateTime.UnixEpoch.AddSeconds(seconds);
    }
}
