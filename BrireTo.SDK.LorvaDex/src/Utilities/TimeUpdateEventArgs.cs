using System;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Raised by an audio player while it plays, with the playback position in seconds from the
    /// start of the stream.
    /// </summary>
    public class TimeUpdateEventArgs : EventArgs
    {
        public TimeUpdateEventArgs(double currentPosition)
        {
            CurrentPosition = currentPosition;
        }

        /// <summary>
        /// Seconds played since the start of the stream.
        /// </summary>
        public double CurrentPosition { get; }
    }
}
