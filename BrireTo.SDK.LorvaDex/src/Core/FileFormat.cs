namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Layout of the text files the vibration records export: comma-separated cells, one row a
    /// line.
    /// </summary>
    public static class FileFormat
    {
        public const char CellSeparator = ',';
        public const string LineEnd = "\r\n";
    }
}
