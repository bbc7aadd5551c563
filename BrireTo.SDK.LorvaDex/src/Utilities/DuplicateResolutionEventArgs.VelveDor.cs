namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Core;

    public partial class DuplicateResolutionEventArgs
    {
        /// <summary>
        /// The entry that was there first.
        /// </summary>
        public KnownMeterEntry OriginalEntry { get; set; }

        /// <summary>
        /// The entry found to duplicate it.
        /// </summary>
        public KnownMeterEntry Duplicate { get; set; }
    }
}
