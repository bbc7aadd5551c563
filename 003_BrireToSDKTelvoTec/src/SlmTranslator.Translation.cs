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
    /// lies, and the directory of its blocks in file order (one meta block entry per block tag, at
    /// the block's position).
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
