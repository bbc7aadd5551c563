/*
 * Adds a count of bytes read to the shared file event data.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class FileReadEventArgs : FileEventArgs
    {
        public int Read { get; set; }
    }
}
