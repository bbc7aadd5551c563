namespace BrireTo.SDK.TelvoTec.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Hashing;
    using System.Linq;
    using System.Threading.Tasks;
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Legacy;

    /// <summary>
    /// The writing half of a merge. The merged file has the layout of its inputs: the file header
    /// of the input taken as first (In1First: input 1, otherwise input 2), with the size and CRC of
    /// the merged data, then the measurement blocks of both inputs (first input first), then their
    /// sound recording blocks, then the blocks added to them after download. The merged
    /// translation lists the blocks as written and holds the merged record.
    /// </summary>
    public partial class M730FileMerge
    {
        private FileTranslation _fileTranslation;
        private Crc32 _dataCrc;
        private long _headerPosition;
        private bool _firstRecordWritten;
        private bool _secondRecordWritten;

        /// <summary>
        /// The merged file's translation; before the first merge it holds an empty merged record.
        /// </summary>
        public FileTranslation FileTranslation
        {
            get
            {
                if (_fileTranslation == null)
                {
                    _fileTranslation = new FileTranslation(null, default(FileInfoHeaderSpartan_t));
                    _fileTranslation.Records.Add(new SpartanRecord());
                }

                return _fileTranslation;
            }
        }

        private SpartanTranslator FirstInput => In1First ? Translate1 : Translate2;

        private SpartanTranslator SecondInput => In1First ? Translate2 : Translate1;

        public override (bool, string) VerifyMergeCompatibility(ILDRecord record1, ILDRecord record2)
        {
            if (record1 == null || record2 == null)
            {
                return (false, "A file holds no record.");
            }

            if (!(record1 is ISpartanRecord) || !(record2 is ISpartanRecord))
            {
                return (false, "Only records of block-structured files can be merged.");
            }

            var reasons = new List<string>();
            if (!string.Equals(record1.SerialNumber, record2.SerialNumber, StringComparison.Ordinal))
            {
                reasons.Add($"Serial numbers differ: {record1.SerialNumber} and {record2.SerialNumber}.");
            }

            if (!string.Equals(record1.Model, record2.Model, StringComparison.Ordinal))
            {
                reasons.Add($"Models differ: {record1.Model} and {record2.Model}.");
            }

            return (reasons.Count == 0, string.Join("\n", reasons));
        }

        /// <summary>
        /// Starts the merged file: writes the first input's file header (its size and CRC are
        /// completed by WriteDownloadedFileData) and sets up the merged record from the first
        /// input's record, with the pre-calibration of the first and the post-calibration of the
        /// second input and no notes yet.
        /// </summary>
        protected async Task WriteHeaderRecord(FileStream outStream)
        {
            var first = FirstInput.FileTranslation;
            var second = SecondInput.FileTranslation;
            var firstRecord = first.Records.First();
            var secondRecord = second.Records.First();

            var translation = FileTranslation;
            translation.FileName = outStream.Name;
            translation.Header = first.Header;
            translation.Blocks.Clear();
            translation.Messages.Clear();

            var merged = translation.Records.First();
            merged.DataFileName = Path.GetFileName(outStream.Name);
            merged.FilePath = outStream.Name;
            merged.Model = firstRecord.Model;
            merged.SerialNumber = firstRecord.SerialNumber;
            merged.FileManifest = firstRecord.FileManifest;
            merged.SysSettings = firstRecord.SysSettings;
            merged.MeasSettings = firstRecord.MeasSettings;
            merged.OverallData = firstRecord.OverallData;
            merged.LnData = firstRecord.LnData;
            merged.PreCal = firstRecord.PreCal;
            merged.PostCal = secondRecord.PostCal;
            merged.Notes = new List<string>();

            _dataCrc = new Crc32();
            _firstRecordWritten = false;
            _secondRecordWritten = false;
            _headerPosition = outStream.Position;
            await outStream.WriteAsync(SpartanTranslator.StructToBytes(first.Header)).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes the measurement blocks of input 1.
        /// </summary>
        protected async Task WriteFirstRecordToMergedFile(FileStream outStream)
        {
            await WriteBlocksAsync(outStream, MeasurementBlocks(Translate1)).ConfigureAwait(false);
            _firstRecordWritten = true;
        }

        /// <summary>
        /// Writes the measurement blocks of input 2.
        /// </summary>
        protected async Task WriteSecondRecordToMergedFile(FileStream outStream)
        {
            await WriteBlocksAsync(outStream, MeasurementBlocks(Translate2)).ConfigureAwait(false);
            _secondRecordWritten = true;
        }

        /// <summary>
        /// Writes the measurement blocks of the inputs not written yet, the first input first.
        /// </summary>
        protected async Task FileStreamContents(FileStream outStream)
        {
            foreach (var input in new[] { FirstInput, SecondInput })
            {
                var written = input == Translate1 ? _firstRecordWritten : _secondRecordWritten;
                if (written)
                {
                    continue;
                }

                if (input == Translate1)
                {
                    await WriteFirstRecordToMergedFile(outStream).ConfigureAwait(false);
                }
                else
                {
                    await WriteSecondRecordToMergedFile(outStream).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Writes the sound recording blocks of both inputs into mergeFile, input 1 first when
        /// in1First is set, otherwise input 2 first.
        /// </summary>
        protected async Task WriteAudioFileData(FileStream outStream, bool in1First, string mergeFile)
        {
            if (!string.Equals(Path.GetFullPath(outStream.Name), Path.GetFullPath(mergeFile), StringComparison.Ordinal))
            {
                throw new ArgumentException($"The merged stream writes {outStream.Name}, not {mergeFile}.", nameof(mergeFile));
            }

            var order = in1First ? new[] { Translate1, Translate2 } : new[] { Translate2, Translate1 };
            foreach (var input in order)
            {
                await WriteBlocksAsync(outStream, input.FileTranslation.Blocks.Where(b => b.IsSound)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Writes the blocks added to the inputs after download, the first input first, then
        /// completes the file header with the size and CRC of the merged data.
        /// </summary>
        protected async Task WriteDownloadedFileData(FileStream outStream)
        {
            foreach (var input in new[] { FirstInput, SecondInput })
            {
                await WriteBlocksAsync(outStream, input.FileTranslation.Blocks.Where(b => b.IsDownloaded)).ConfigureAwait(false);
            }

            var end = outStream.Position;
            var header = FileTranslation.Header;
            header.size = checked((int)(end - _headerPosition));
            header.crc = unchecked((int)_dataCrc.GetCurrentHashAsUInt32());
            FileTranslation.Header = header;

            outStream.Seek(_headerPosition, SeekOrigin.Begin);
            await outStream.WriteAsync(SpartanTranslator.StructToBytes(header)).ConfigureAwait(false);
            outStream.Seek(end, SeekOrigin.Begin);
        }

        private static IEnumerable<SpartanBlock> MeasurementBlocks(SpartanTranslator input)
        {
            return input.FileTranslation.Blocks.Where(b => !b.IsSound && !b.IsDownloaded);
        }

        private async Task WriteBlocksAsync(FileStream outStream, IEnumerable<SpartanBlock> blocks)
        {
            foreach (var block in blocks)
            {
                byte[] bytes;
                using (var buffer = new MemoryStream())
                {
                    await SpartanTranslator.WriteBlockAsync(buffer, block).ConfigureAwait(false);
                    bytes = buffer.ToArray();
                }

                var offset = outStream.Position;
                await outStream.WriteAsync(bytes).ConfigureAwait(false);
                _dataCrc.Append(bytes);
                FileTranslation.Blocks.Add(new SpartanBlock(block.Tag, block.Version, offset, block.Data));
            }
        }
    }
}
