namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// How exported files are sorted into folders: the CSV files of a worksheet go into a folder
    /// named after the worksheet with <see cref="CsvFolderSuffix"/> added.
    /// </summary>
    public class ExportScheme
    {
        public const string DefaultCsvFolderSuffix = "CSV";

        public string CsvFolderSuffix { get; set; } = DefaultCsvFolderSuffix;

        /// <summary>
        /// The part every CSV folder name holds.
        /// </summary>
        public string CsvFolderName() => string.IsNullOrEmpty(CsvFolderSuffix) ? DefaultCsvFolderSuffix : CsvFolderSuffix;

        /// <summary>
        /// The CSV folder of the worksheet <paramref name="worksheetName"/>.
        /// </summary>
        public string CsvFolderNameFor(string worksheetName) => $"{worksheetName}_{CsvFolderName()}";
    }
}
