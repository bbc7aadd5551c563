/*
 * Turns the raw bytes of a block-structured meter file into a FileTranslation and writes blocks
 * back in the same layout. Translate checks the file header, walks the blocks from the end of the
 * file header up to the size that header gives, and keeps every block it can frame. It then builds
 * one SpartanRecord by giving each block to a version-specific SpartanRecordParser, or otherwise
 * reading it as a fixed structure. ParseTranslationCompleteFile stores the result in
 * FileTranslation, which TranslateFileComplete reads afterwards to build the service reply.
 * WriteBlockAsync and StructToBytes turn the same framing around for writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Helper;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Reading of a block-structured meter file. The file is a FileInfoHeaderSpartan_t (name, tag,
    /// version, size of header and data, CRC-32 of the data) followed by the blocks (see
    /// SpartanBlock). The translation keeps every block; a block that a SpartanRecordParser reads
    /// (overall data, levels, time history, sound records) is read by it, and the blocks laid out
    /// as one of the structures of the record (manifest, device info, Ln data, settings,
    /// calibrations) are read into the record when their size is that structure's.
    /// </summary>
    public partial class SpartanTranslator
    {
        internal static int FileHeaderSize => SpartanRecordParser.FileHeaderSize;
        internal static int BlockHeaderSize => SpartanRecordParser.BlockHeaderSize;
        internal static int BlockFooterSize => SpartanRecordParser.BlockFooterSize;

        public SpartanTranslator(IJobMapper jobMapper, ICompanyMapper companyMapper) : this()
        {
            JobMapper = jobMapper;
            CompanyMapper = companyMapper;
        }

        /// <summary>
        /// The translation of the file last parsed; null before the first.
        /// </summary>
        public FileTranslation FileTranslation { get; private set; }

        /// <summary>
        /// Reads and translates the whole file into FileTranslation. Throws ParseException when the
        /// file header is unusable; blocks that fail their checks are listed in the translation's
        /// messages.
        /// </summary>
        public async Task ParseTranslationCompleteFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // The whole file is held in memory, because Translate slices blocks out of one byte
            // array by offset.
            var bytes = await File.ReadAllBytesAsync(fileName).ConfigureAwait(false);
            FileTranslation = Translate(fileName, bytes);
        }

        public override Tuple<ServiceReply, IDataFileInfo> TranslateFileComplete(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return Failure(ServiceResponse.BadFileName, $"File not found: {fileName}");
            }

            try
            {
                // The async parse is run synchronously here. I/O and access errors map to
                // FileOpenFail and a ParseException maps to BadFileFormat; any other exception
                // propagates to the caller.
                ParseTranslationCompleteFile(fileName).GetAwaiter().GetResult();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return Failure(ServiceResponse.FileOpenFail, ex.Message);
            }
            catch (ParseException ex)
            {
                return Failure(ServiceResponse.BadFileFormat, ex.Message);
            }

            var translation = FileTranslation;
            // The header size is the end of the file data, so each record is reported as spanning
            // from the end of the file header up to it.
            var end = (long)translation.Header.size;
            var info = CreateDataFileInfo(FileHeaderSize, translation.Messages.Count,
                translation.Records.Select(r => ((ILDRecord)r, (long)FileHeaderSize, end)));
            // Any message, even a single CRC mismatch, turns the reply into SuccessWithParseError,
            // with the messages joined one per line.
            var response = translation.Messages.Count == 0 ? ServiceResponse.Success : ServiceResponse.SuccessWithParseError;
            return Tuple.Create(new ServiceReply(response, string.Join("\n", translation.Messages)), info);
        }

        /// <summary>
        /// Translates the bytes of a file.
        /// </summary>
        internal static FileTranslation Translate(string fileName, byte[] bytes)
        {
            // The header must fit before BytesToStruct reads it from offset 0.
            if (bytes.Length < FileHeaderSize)
            {
                throw new ParseException($"{fileName}: {bytes.Length} bytes are too few for a file header.");
            }

            var header = IOHelper.BytesToStruct<FileInfoHeaderSpartan_t>(bytes, 0);
            // Bounding header.size by the array keeps the CRC slice and the block walk inside the
            // bytes. For a 1000-byte file whose header gives 900, the last 100 bytes are never
            // read.
            if (header.size < FileHeaderSize || header.size > bytes.Length)
            {
                throw new ParseException($"{fileName}: the file header gives a size of {header.size} for a file of {bytes.Length} bytes.");
            }

            var translation = new FileTranslation(fileName, header);
            // The CRC covers only the bytes between the file header and header.size. A mismatch is
            // recorded, not thrown, so the blocks are still read.
            if ((uint)header.crc != Crc32.HashToUInt32(bytes.AsSpan(FileHeaderSize, header.size - FileHeaderSize)))
            {
                translation.Messages.Add("The CRC of the file data does not match the file header.");
            }

            long pos = FileHeaderSize;
            long end = header.size;
            while (pos < end)
            {
                // The remaining bytes cannot hold even an empty block's header and footer, so the
                // walk stops and those bytes are ignored.
                if (end - pos < BlockHeaderSize + BlockFooterSize)
                {
                    translation.Messages.Add($"{end - pos} bytes at {pos} are too few for a block.");
                    break;
                }

                var blockHeader = IOHelper.BytesToStruct<BlockHeaderSpartan_t>(bytes, pos);
                // The subtraction is done in long so that a negative or extreme start tag cannot
                // overflow before the range check.
                var tag = (long)blockHeader.starttag - (long)BlockTagSpartan.StartTagSeed;
                // The length must leave room for the footer before end. Otherwise the footer read
                // and the next position would fall outside the file data.
                if (tag < 0 || tag > int.MaxValue || blockHeader.length < 0 ||
                    blockHeader.length > end - pos - BlockHeaderSize - BlockFooterSize)
                {
                    translation.Messages.Add($"Bad block header at {pos}: start tag {blockHeader.starttag}, length {blockHeader.length}.");
                    // After a bad header the next block's position is unknown, so the walk ends
                    // rather than guessing.
                    break;
                }

                var data = new byte[blockHeader.length];
                // The data gets its own array, so the block does not share the file buffer.
                Array.Copy(bytes, pos + BlockHeaderSize, data, 0, data.Length);
                var footer = IOHelper.BytesToStruct<BlockFooterSpartan_t>(bytes, pos + BlockHeaderSize + data.Length);
                var block = new SpartanBlock((BlockTagSpartan)tag, blockHeader.ver, pos, data);
                // An end-tag mismatch is reported instead of a CRC check. In either failure the
                // block is still kept and the walk goes on.
                if (footer.endtag != -blockHeader.starttag)
                {
                    translation.Messages.Add($"Block {block.Tag} at {pos}: end tag {footer.endtag} does not close start tag {blockHeader.starttag}.");
                }
                else if ((uint)footer.crc != Crc32.HashToUInt32(data))
                {
                    translation.Messages.Add($"Block {block.Tag} at {pos}: the CRC does not match the data.");
                }

                translation.Blocks.Add(block);
                // The next block header starts right after this block's footer.
                pos += BlockHeaderSize + data.Length + BlockFooterSize;
            }

            var record = new SpartanRecord();
            SetFileInfo(record, fileName, bytes.Length);
            // Only a Success adds a tag and version pair. If the first block of a pair fails to
            // parse, a later duplicate of it is still tried.
            var read = new HashSet<(BlockTagSpartan, int)>();
            foreach (var block in translation.Blocks)
            {
                // A merged file holds the blocks of both measurements, the one that started first
                // first: its blocks are read, except the post-calibration, which is the last one.
                if (block.Tag != BlockTagSpartan.PostCal && read.Contains((block.Tag, block.Version)))
                {
                    continue;
                }

                var parser = SpartanRecordParser.For(block.Tag, block.Version);
                // A registered parser for the tag and version takes priority. Without one,
                // ReadIntoRecord decides, and blocks it does not recognise give NoResult and add
                // no message.
                var result = parser?.Parse(record, block) ?? (ReadIntoRecord(record, block) ? ParseResult.Success : ParseResult.NoResult);
                if (result == ParseResult.Success)
                {
                    read.Add((block.Tag, block.Version));
                }
                else if (result == ParseResult.ParseError)
                {
                    // Only ParseError is reported; NoResult blocks stay in Blocks unread and
                    // without a message.
                    translation.Messages.Add($"Block {block.Tag} version {block.Version} at {block.Offset}: {block.Data.Length} bytes are not laid out as the block is.");
                }
            }

            // One file always gives exactly one record, even when no block could be read.
            translation.Records.Add(record);
            return translation;
        }

        /// <summary>
        /// Reads a block laid out as one of the record's structures into the record; false when
        /// the block is not one of them.
        /// </summary>
        private static bool ReadIntoRecord(SpartanRecord record, SpartanBlock block)
        {
            switch (block.Tag)
            {
                // Each case applies only when the data length equals the structure's marshalled
                // size. A block of the right tag but another size falls to default, returns false
                // and so gives NoResult.
                case BlockTagSpartan.Manifest when TryRead(block, out ManifestBlockSpartan_t manifest):
                    record.FileManifest = manifest;
                    return true;
                // The device info also fills the record's string fields for serial number, model
                // and firmware version.
                case BlockTagSpartan.DeviceInfo when TryRead(block, out DeviceInfoSpartan_t device):
                    record.DeviceInfo = device;
                    record.SerialNumber = device.SerialNumber.ToString();
                    record.Model = device.Model.ToString();
                    record.FwVersion = device.FWVersion.ToString();
                    return true;
                case BlockTagSpartan.Ln when TryRead(block, out LnDataSpartan_t ln):
                    record.LnData = ln;
                    return true;
                case BlockTagSpartan.SystemSettings when TryRead(block, out SysSettingsSpartan_t sys):
                    record.SysSettings = sys;
                    return true;
                case BlockTagSpartan.MeasSettings when TryRead(block, out MeasSettingsSpartan_t meas):
                    record.MeasSettings = meas;
                    return true;
                // Pre- and post-calibration share the v2 layout. Because PostCal is never skipped
                // in Translate, a later post-calibration block overwrites an earlier one here.
                case BlockTagSpartan.PreCal when TryRead(block, out PrePostCalSpartan_v2_t preCal):
                    record.PreCal = preCal;
                    return true;
                case BlockTagSpartan.PostCal when TryRead(block, out PrePostCalSpartan_v2_t postCal):
                    record.PostCal = postCal;
                    return true;
                default:
                    return false;
            }
        }

        private static bool TryRead<T>(SpartanBlock block, out T value)
        {
            // The exact-size check keeps BytesToStruct from reading past the block's data.
            if (block.Data.Length != Marshal.SizeOf<T>())
            {
                value = default(T);
                return false;
            }

            value = IOHelper.BytesToStruct<T>(block.Data, 0);
            return true;
        }

        /// <summary>
        /// Writes a block: its header, its data and its footer.
        /// </summary>
        internal static async Task WriteBlockAsync(Stream stream, SpartanBlock block)
        {
            // This mirrors Translate: the start tag is the seed plus the tag, the end tag is its
            // negation, and the CRC covers the data only. A start tag S is therefore closed by -S.
            var startTag = (int)BlockTagSpartan.StartTagSeed + (int)block.Tag;
            var header = new BlockHeaderSpartan_t { starttag = startTag, ver = block.Version, length = block.Data.Length };
            // The hash is stored as int, and Translate compares it back as uint.
            var footer = new BlockFooterSpartan_t { crc = (int)Crc32.HashToUInt32(block.Data), endtag = -startTag };
            await stream.WriteAsync(StructToBytes(header)).ConfigureAwait(false);
            await stream.WriteAsync(block.Data).ConfigureAwait(false);
            await stream.WriteAsync(StructToBytes(footer)).ConfigureAwait(false);
        }

        internal static byte[] StructToBytes<T>(T value)
        {
            var bytes = new byte[Marshal.SizeOf<T>()];
            // The buffer is pinned so StructureToPtr can write the marshalled layout straight into
            // the managed array. The pin is freed in finally even if marshalling throws.
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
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
    }
}
