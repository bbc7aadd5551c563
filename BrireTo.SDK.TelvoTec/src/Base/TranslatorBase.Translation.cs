using System;
using System.Collections.Generic;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec.Base
{
    /// <summary>
    /// What every translator shares: the mappers it was built with and the pieces of a
    /// translation result.
    /// </summary>
    public abstract partial class TranslatorBase
    {
        /// <summary>
        /// Job mapper the translator factory built the translator with; null for a translator
        /// built without one.
        /// </summary>
        public IJobMapper JobMapper { get; protected set; }

        /// <summary>
        /// Company mapper the translator factory built the translator with; null for a translator
        /// built without one.
        /// </summary>
        public ICompanyMapper CompanyMapper { get; protected set; }

        /// <summary>
        /// Names the record after the file it was read from.
        /// </summary>
        protected static void SetFileInfo(ILDRecord record, string fileName, long fileSize)
        {
            record.DataFileName = Path.GetFileName(fileName);
            record.FilePath = fileName;
            record.FileSize = fileSize;
        }

        /// <summary>
        /// The file information of a file holding the given records, each spanning its
        /// (start, end) bytes of the file.
        /// </summary>
        protected static IDataFileInfo CreateDataFileInfo(long dataStart, int badRecordCount,
            IEnumerable<(ILDRecord record, long start, long end)> records)
        {
            var list = new List<IDataRecordInfo>();
            foreach (var (record, start, end) in records)
            {
                list.Add(new DataRecordInfo(record)
                {
                    Record = record,
                    Name = record.DataFileName,
                    Index = list.Count,
                    StartPos = start,
                    EndPos = end,
                    Length = (int)(end - start)
                });
            }

            return new DataFileInfo
            {
                DataStart = dataStart,
                BadRecordCount = badRecordCount,
                RecordList = list
            };
        }

        /// <summary>
        /// The reply and empty file information of a file that could not be translated.
        /// </summary>
        protected static Tuple<ServiceReply, IDataFileInfo> Failure(ServiceResponse response, string message)
        {
            return Tuple.Create(new ServiceReply(response, message), (IDataFileInfo)null);
        }
    }
}
