using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A block-structured meter file as translated: its file header, its blocks in file order,
    /// the records read from them and the problems met on the way.
    /// </summary>
    public class FileTranslation
    {
        public FileTranslation(string fileName, FileInfoHeaderSpartan_t header)
        {
            FileName = fileName;
            Header = header;
        }

        public string FileName { get; set; }

        public FileInfoHeaderSpartan_t Header { get; set; }

        public IList<SpartanBlock> Blocks { get; } = new List<SpartanBlock>();

        public IList<SpartanRecord> Records { get; } = new List<SpartanRecord>();

        /// <summary>
        /// Blocks that failed their checks, one message each.
        /// </summary>
        public IList<string> Messages { get; } = new List<string>();

        /// <summary>
        /// The file, its blocks, its records and its messages as JSON.
        /// </summary>
        public JObject ToJObject()
        {
            return new JObject
            {
                ["FileName"] = FileName,
                ["Blocks"] = new JArray(Blocks.Select(b => new JObject
                {
                    ["Tag"] = b.Tag.ToString(),
                    ["Version"] = b.Version,
                    ["Offset"] = b.Offset,
                    ["Length"] = b.Data?.Length ?? 0
                })),
                ["Records"] = new JArray(Records.Select(r => new JObject
                {
                    ["DataFileName"] = r.DataFileName,
                    ["Model"] = r.Model,
                    ["SerialNumber"] = r.SerialNumber,
                    ["StartTime"] = r.OverallData.startTime,
                    ["StopTime"] = r.OverallData.stopTime,
                    ["RunTime"] = r.OverallData.runTime,
                    ["Notes"] = new JArray(r.Notes ?? Enumerable.Empty<string>())
                })),
                ["Messages"] = new JArray(Messages)
            };
        }
    }
}
