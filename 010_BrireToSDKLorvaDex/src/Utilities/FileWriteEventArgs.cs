namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class FileWriteEventArgs : FileEventArgs
    {
        /// <summary>
        /// A long, so written totals can go past 2 GB.
        /// </summary>
        public long Written { get; set; }
    }
}
