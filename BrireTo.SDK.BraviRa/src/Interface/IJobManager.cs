using System;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Keeps the processes this application starts, so they end together with it.
    /// </summary>
    public interface IJobManager : IDisposable
    {
        /// <summary>
        /// Ends every process kept.
        /// </summary>
        void Close();
    }
}
