namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Threading.Tasks;

    /// <summary>
    /// A meter that reports another identifier than the one recorded for its site: the handler
    /// decides, and completes <see cref="Task"/> with true to keep the two apart or false to take
    /// the meter as the recorded one.
    /// </summary>
    public partial class DuplicateResolutionEventArgs
    {
        private readonly TaskCompletionSource<bool> _decision = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public DuplicateResolutionEventArgs(string originalIdentifier, string duplicateIdentifier)
        {
            OriginalIdentifier = originalIdentifier;
            DuplicateIdentifier = duplicateIdentifier;
        }

        /// <summary>
        /// The identifier recorded for the site.
        /// </summary>
        public string OriginalIdentifier { get; }

        /// <summary>
        /// The identifier the meter reported.
        /// </summary>
        public string DuplicateIdentifier { get; }

        /// <summary>
        /// Completes with the handler's decision.
        /// </summary>
        public Task<bool> Task => _decision.Task;

        /// <summary>
        /// Gives the decision; only the first call counts.
        /// </summary>
        public void Resolve(bool keepApart)
        {
            _decision.TrySetResult(keepApart);
        }
    }
}
