using BrireTo.SDK.BraviRa.Interface;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Reaching the download server for what the local lists do not say.
    /// </summary>
    public partial class MeterListConverter
    {
        private IStartProcess _startProcess = new StartProcess();

        /// <summary>
        /// What makes the clients of the download server; a <see cref="StartProcess"/> unless set.
        /// </summary>
        public IStartProcess Starter
        {
            get => _startProcess;
            set => _startProcess = value ?? new StartProcess();
        }

        /// <summary>
        /// A client of type <typeparamref name="T"/> for <paramref name="host"/> (null for the
        /// client's default host), made by <paramref name="starter"/>.
        /// </summary>
        private static T Start<T>(IStartProcess starter, string host) where T : class
        {
            return (starter ?? new StartProcess()).Start<T>(host);
        }
    }
}
