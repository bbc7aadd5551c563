using System.Collections.Generic;

namespace BrireTo.SDK.ObviRa
{
    /// <summary>
    /// Names and defaults of the application's local file options. The options are stored under the
    /// names of the *Key members.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// File name of the local results database, in the local application data folder.
        /// </summary>
        public const string ResultFileSummaryDatabase = "ResultFileSummary.db3";

        public const string ListedFileExtensionsKey = nameof(ListedFileExtensionsKey);

        /// <summary>
        /// Extensions of the result files that are listed and indexed; compared with the case kept.
        /// </summary>
        public static readonly IReadOnlyList<string> ListedFileExtensions = new[] { ".ldbin", ".bin", ".BIN", ".json", ".JSON" };

        public const string LdwAutoFileDeleteEnabledKey = nameof(LdwAutoFileDeleteEnabledKey);

        public const bool LdwAutoFileDeleteEnabledValue = false;

        public const string LdwAutoFileDeleteDaysKey = nameof(LdwAutoFileDeleteDaysKey);

        /// <summary>
        /// Age in days after which a result file may be deleted automatically.
        /// </summary>
        public const int LdwAutoFileDeleteDaysValue = 30;

        public const string IndexFilesOnStartupKey = nameof(IndexFilesOnStartupKey);

        public const bool IndexFilesOnStartupValue = true;
    }
}
