using System;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// Something that reports the progress of a meter update.
    /// </summary>
    public interface IUpdateProgress
    {
        event EventHandler<ProgressEventArgs> UpdateProgress;

        void OnUpdateProgress(object sender, ProgressEventArgs e);

        /// <summary>
        /// Makes ready for a new update: stops status requests and starts the update's
        /// subscriptions afresh.
        /// </summary>
        void ResetProgress();
    }
}
