namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class ProgressEventArgs
    {
        /// <summary>
        /// Transfer rate of the step being reported, in bytes per second.
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// The update phase the report belongs to; null outside meter updates.
        /// </summary>
        public UpdateProgressStage Stage { get; set; }
    }
}
