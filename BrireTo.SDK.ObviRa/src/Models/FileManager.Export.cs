using System;
using System.Collections.Generic;
using BrireTo.SDK.LDTranslateManagerStd;

namespace BrireTo.SDK.ObviRa.Models {
    public partial class FileManagerModel {
        /// <summary>
        /// The kinds of file a downloaded record is exported to; combined with |.
        /// </summary>
        [Flags]
        public enum ExportFileTypes {
            None = 0,
            JSON = 1 << 0,
            XLSX = 1 << 1,
            CSV = 1 << 2,
            Audio = 1 << 3
        }

        /// <summary>
        /// The kinds of file the user chose to export downloaded records to; None exports nothing.
        /// </summary>
        public ExportFileTypes ExportedFileType { get; set; }

        /// <summary>
        /// Values that go with the current download request, by name (e.g. "generalinfo" holds the
        /// file's general information).
        /// </summary>
        public Dictionary<string, object> DownloadRequestOptions { get; } = new Dictionary<string, object>();

        /// <summary>
        /// The translations the exported files are written in.
        /// </summary>
        public TranslateManager TranslateManager => _transMgr;
    }
}
