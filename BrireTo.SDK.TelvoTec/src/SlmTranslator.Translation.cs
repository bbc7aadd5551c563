using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Helper;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Reading of a sound level meter file into a record: the record's bytes, where the record
    /// lies, the directory of its blocks in file order (one meta block entry per block tag, at
    /// the block's position), and the blocks the block parser reads (the run's controls: start and
    /// end time; the overall levels: the Leq).
    /// </summary>
    public partial class SlmTranslator
    {
        /// <summary>
        /// Position in the file header of the address of the first record (8 bytes, most
        /// significant first).
        /// </summary>
        private const int FirstRecordAddressOffset = 128;

        public SlmTranslator(IJobMapper jobMapper, ICompanyMapper companyMapper, bool limitMeasHist = true)
            : this(limitMeasHist)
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

            var record = new SlmRecord
            {
                Record = bytes,
                PageData = bytes,
                Data = bytes,
                IncludeSpectralData = !_propsOnly
            };
            SetFileInfo(record, fileName, bytes.Length);

            try
            {
                LocateRecord(record, bytes);
                var tagOrder = new Dictionary<BlockTag, Tuple<int, string>>();
                InitializeTagOrderDictionary(tagOrder, record,
                    new DataFileHeader_t { TagSize_ = sizeof(ulong), OffsetSize_ = sizeof(ulong) });
                foreach (var entry in tagOrder.OrderBy(e => e.Value.Item1))
                {
                    record.AddBlock(new MetaBlockInfo(entry.Key) { Offset = entry.Value.Item1, ExtraInfo = entry.Value.Item2 });
                    if (record.RecordType == RecordType_t.RT_SLM)
                    {
                        ParseBlock(record, bytes, entry.Key, entry.Value.Item1);
                    }
                }

                record.Data = bytes;
                record.StartTimeSeconds = (uint)record.StartTime;
                record.RunTimeSeconds = record.EndTime > record.StartTime ? (uint)(record.EndTime - record.StartTime) : 0;
                if (record.GetBlock(OverallMeasurement.BlockLevel, 0, MeasObjCat.nMObjOverallSinean, MeasObjType.nMObjGenLevelSinean) is OverallMeasurement overall)
                {
                    record.Leq = overall.Levels.A.Int / 100f;
                }
            }
            catch (SlmRecordException ex)
            {
                return Failure(ServiceResponse.TranslationParseFail, ex.Message);
            }
            catch (ArgumentException ex)
            {
                // a block read past the end of the record, or a tag repeated in the record
                return Failure(ServiceResponse.BadFileFormat, ex.Message);
            }

            var start = record.RecordType == RecordType_t.RT_LEGACY_SLM
                ? 0L
                : record.SlmHeader.NextRecordAddress - record.SlmHeader.SLMRecordLength;
            var info = CreateDataFileInfo(start, 0,
                new[] { ((ILDRecord)record, start, start + record.SlmHeader.SLMRecordLength) });
            return Tuple.Create(new ServiceReply(ServiceResponse.Success, string.Empty), info);
        }

        /// <summary>
        /// Hands a block of the record to the block parser: the parser reads the block's bytes
        /// (its 64-bit tag and length, then its data) as the record's data, from a stream standing
        /// after the tag and length.
        /// </summary>
        private void ParseBlock(SlmRecord record, byte[] bytes, BlockTag tag, int offset)
        {
            const int headerSize = 2 * sizeof(ulong);
            var length = (int)BitConverter.ToUInt64(bytes, offset + sizeof(ulong));
            record.Data = new byte[length];
            Array.Copy(bytes, offset, record.Data, 0, length);
            var block = new BlockInfo { type = tag, len = length - headerSize, dataLen = length - headerSize, start = offset, dataStart = offset + headerSize, boundary = offset + length, pos = 0 };
            using (var stream = new MemoryStream(record.Data) { Position = headerSize })
            {
                switch (tag)
                {
                    case BlockTag.MT_Run:
                        _blockParser.ProcessBlockControls(stream, record, block);
                        break;
                    case BlockTag.MT_Overall:
                        _blockParser.ProcessBlockOverall(stream, record, block);
                        break;
                }
            }
        }

        /// <summary>
        /// A file that begins with a file header gives there the address of its first record,
        /// whose record header tells where the record ends and how long it is. Any other file is
        /// one legacy record from its first byte to its last.
        /// </summary>
        private static void LocateRecord(SlmRecord record, byte[] bytes)
        {
            var recordHeaderSize = Marshal.SizeOf<SlmRecordHeader_t>();
            if (bytes.Length >= FileUtilities.FileHeaderSize + recordHeaderSize)
            {
                var addressBytes = new byte[sizeof(ulong)];
                Array.Copy(bytes, FirstRecordAddressOffset, addressBytes, 0, addressBytes.Length);
                addressBytes.ReverseArray();
                var address = BitConverter.ToUInt64(addressBytes, 0);
                if (address >= FileUtilities.FileHeaderSize && address <= (ulong)(bytes.Length - recordHeaderSize))
                {
                    var header = IOHelper.BytesToStruct<SlmRecordHeader_t>(bytes, (long)address);
                    var start = header.NextRecordAddress - header.SLMRecordLength;
                    if (header.SLMRecordLength <= 0 || start < FileUtilities.FileHeaderSize ||
                        header.NextRecordAddress > bytes.Length)
                    {
                        throw new SlmRecordException(
                            "Record at {0} gives length {1} and next record {2}".FormatString(address,
                                header.SLMRecordLength, header.NextRecordAddress));
                    }

                    record.RecordType = RecordType_t.RT_SLM;
                    record.SlmHeader = header;
                    return;
                }
            }

            record.RecordType = RecordType_t.RT_LEGACY_SLM;
            record.SlmHeader = new SlmRecordHeader_t { SLMRecordLength = bytes.Length, NextRecordAddress = bytes.Length };
        }
    }
}
