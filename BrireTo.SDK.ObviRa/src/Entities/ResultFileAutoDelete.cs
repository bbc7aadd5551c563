using System;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.ObviRa.Entities
{
    /// <summary>
    /// Whether a result file may be deleted automatically. Id is the Id of the file's summary.
    /// </summary>
    public class ResultFileAutoDelete : IEntity
    {
        public ResultFileAutoDelete()
        {
        }

        public ResultFileAutoDelete(int fileSummaryId, bool fileDeletionAllowed)
        {
            Id = fileSummaryId;
            FileDeletionAllowed = fileDeletionAllowed;
            FileReceivedTime = DateTimeOffset.Now;
        }

        [SQLite.PrimaryKey]
        public int Id { get; set; }

        public bool FileDeletionAllowed { get; set; }

        /// <summary>
        /// When the file arrived.
        /// </summary>
        public DateTimeOffset FileReceivedTime { get; set; }

        /// <summary>
        /// Where the file was before it moved; empty when it has not moved.
        /// </summary>
        public string OldPath { get; set; } = string.Empty;

        [SQLite.Ignore]
        public string IdStr => Id.ToString();
    }
}
