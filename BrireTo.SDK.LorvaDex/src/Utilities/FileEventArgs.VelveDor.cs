using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class FileEventArgs
    {
        /// <summary>
        /// The name of the file the event is about.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The meter file whose download the event ends; null for other events.
        /// </summary>
        public FileNode CompletedFile { get; set; }
    }
}
