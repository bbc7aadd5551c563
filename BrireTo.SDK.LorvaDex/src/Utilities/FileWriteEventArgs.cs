namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class FileWriteEventArgs : FileEventArgs
    {
        /// <summary>
        /// A long, so written totals can go past 2 GB.
        /// </summary>
        public long Written { get; set; }

        /// <summary>
        /// The bytes of one write: Count bytes of Buffer from Offset.
        /// </summary>
        public byte[] Buffer { get; set; }

        public int Offset { get; set; }

        public int Count { get; set; }
    }
}
