/*
 * Merges two parsed Spartan files into one output file. Each MergeFiles call parses both inputs
 * with new SpartanTranslator instances and keeps the first record of each. It also takes the first
 * record of this object's own FileTranslation as the merge target. After checking the two input
 * records for compatibility, it writes the header, the combined contents, the audio data and the
 * downloaded file data in that order, then returns the merged translation as JSON. The Mx21
 * variant also picks which input record is written first by comparing measurement start samples.
 */
namespace BrireTo.SDK.TelvoTec.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Numerics;
    using System.Threading.Tasks;
    using Base;
    using Interface;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Legacy;
    using BrireTo.SDK.LorvaDex.Services;

    public partial class M730FileMerge : FileMergeBase, IM730FileMerge
    {
        /// <summary>
        /// Outside code can assign these properties, but only this class and its subclasses can
        /// read them. Every MergeFiles call replaces them.
        /// </summary>
        public SpartanTranslator Translate1 { set; protected get; }
        public SpartanTranslator Translate2 { set; protected get; }
        public SpartanRecord InRecord1 { set; protected get; }
        public SpartanRecord InRecord2 { set; protected get; }
        public SpartanRecord MergeRecord { set; protected get; }
        /// <summary>
        /// M730FileMerge.MergeFiles reads this as already set, and it is false unless assigned;
        /// Mx21FileMerge.MergeFiles computes it itself.
        /// </summary>
        public bool In1First { set; protected get; }
        public M730FileMerge() { }

        public override async Task<JObject> MergeFiles(string in1, string in2, string mergeFile)
        {
            /*
             * IMPORTANT: Do not under any circumstances parallelize this code. Concurrent merging corrupts the merged file.
             */
            this.Translate1 = new SpartanTranslator();
            this.Translate2 = new SpartanTranslator();
            // The two inputs are parsed completely, one after the other, before the output file is
            // opened.
            await this.Translate1.ParseTranslationCompleteFile(in1).ConfigureAwait(false);
            await this.Translate2.ParseTranslationCompleteFile(in2).ConfigureAwait(false);

            // FirstOrDefault yields null for an empty record list, which makes the Notes check
            // below throw a NullReferenceException.
            this.InRecord1 = this.Translate1.FileTranslation.Records.FirstOrDefault();
            this.InRecord2 = this.Translate2.FileTranslation.Records.FirstOrDefault();
            this.MergeRecord = this.FileTranslation.Records.FirstOrDefault();

            // FileMode.Create truncates any existing file at this path before the compatibility
            // check runs, so an incompatible pair leaves an empty output file behind.
            using (FileStream outStream = new FileStream(mergeFile, FileMode.Create, FileAccess.Write))
            {
                var compatibility = VerifyMergeCompatibility(this.Translate1.FileTranslation.Records.FirstOrDefault(), this.Translate2.FileTranslation.Records.FirstOrDefault());
                // Item2 holds the reason text, which is appended to the exception message.
                if (!compatibility.Item1)
                    throw new InvalidOperationException("File merge header records incompatible:\n" + compatibility.Item2);
                await this.WriteHeaderRecord(outStream).ConfigureAwait(false);

                // Notes from input 1 are appended before those from input 2, and both are added to
                // MergeRecord before FileStreamContents runs.
                if (this.InRecord1.Notes != null)
                    this.MergeRecord.Notes.AddRange(this.InRecord1.Notes);

                if (this.InRecord2.Notes != null)
                    this.MergeRecord.Notes.AddRange(this.InRecord2.Notes);
                await this.FileStreamContents(outStream).ConfigureAwait(false);
                await this.WriteAudioFileData(outStream, this.In1First, mergeFile).ConfigureAwait(false);
                await this.WriteDownloadedFileData(outStream).ConfigureAwait(false);
                await outStream.FlushAsync().ConfigureAwait(false);
            }

            return this.FileTranslation.ToJObject();
        }
    }

    public partial class Mx21FileMerge : M730FileMerge, IMx21FileMerge
    {
        public Mx21FileMerge() : base()
        {
        }
        
        /// <summary>
        /// Repeats the base sequence instead of calling it, adding the start-sample ordering and
        /// the write of a whole input record.
        /// </summary>
        public override async Task<JObject> MergeFiles(string in1, string in2, string mergeFile)
        {
            // Important: don't enable concurrent merging, it will corrupt the file.
            this.Translate1 = new SpartanTranslator();
            this.Translate2 = new SpartanTranslator();
            await this.Translate1.ParseTranslationCompleteFile(in1).ConfigureAwait(false);
            await this.Translate2.ParseTranslationCompleteFile(in2).ConfigureAwait(false);

            // Both reads assume each translation has at least one record carrying LnDataSpartan_t
            // data; an empty record list throws here. Equal start samples make In1First false, so
            // input 2 is treated as first.
            this.In1First = this.Translate1.FileTranslation.Records.FirstOrDefault().LnData.MeasStartSample < this.Translate2.FileTranslation.Records.FirstOrDefault().LnData.MeasStartSample;

            this.InRecord1 = this.Translate1.FileTranslation.Records.FirstOrDefault();
            this.InRecord2 = this.Translate2.FileTranslation.Records.FirstOrDefault();
            this.MergeRecord = this.FileTranslation.Records.FirstOrDefault();

            using(FileStream outStream = new FileStream(mergeFile, FileMode.Create, FileAccess.Write))
            {
                var compatibility = VerifyMergeCompatibility(this.Translate1.FileTranslation.Records.FirstOrDefault(), this.Translate2.FileTranslation.Records.FirstOrDefault());
                if(!compatibility.Item1)
                    throw new InvalidOperationException("File merge header records incompatible:\n" + compatibility.Item2);
                // Unlike the base MergeFiles, a whole input record is written right after the
                // header and before the notes are merged.
                await WriteHeaderRecord(outStream).ConfigureAwait(false);
                // Example: start samples 500 and 300 make In1First false, so
                // WriteSecondRecordToMergedFile writes input 2's record first; 300 and 500 take
                // the other branch.
                if(this.In1First)
                    await WriteFirstRecordToMergedFile(outStream).ConfigureAwait(false);
                else
                    await WriteSecondRecordToMergedFile(outStream).ConfigureAwait(false);
                if(this.InRecord1.Notes != null)
                    this.MergeRecord.Notes.AddRange(this.InRecord1.Notes);
                if(this.InRecord2.Notes != null)
                    this.MergeRecord.Notes.AddRange(this.InRecord2.Notes);
                await this.FileStreamContents(outStream).ConfigureAwait(false);
                await this.WriteAudioFileData(outStream, this.In1First, mergeFile).ConfigureAwait(false);
                await this.WriteDownloadedFileData(outStream).ConfigureAwait(false);
                await outStream.FlushAsync().ConfigureAwait(false);
            }
            return this.FileTranslation.ToJObject();
        }
    }
}
