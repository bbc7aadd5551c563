namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Sizes shared by the sound level meter records.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Number of Ln statistics in an overall record; the same as SlmConstants.NumLns_.
        /// </summary>
        public const int LN_SIZE = SlmConstants.NumLns_;
    }
}
