using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Starts work outside this process: command lines, and clients of remote hosts.
    /// </summary>
    public interface IStartProcess
    {
        /// <summary>
        /// A client of type <typeparamref name="T"/> for <paramref name="host"/>; null asks for the
        /// client's default host.
        /// </summary>
        T Start<T>(string host) where T : class;

        /// <summary>
        /// Runs <paramref name="commandLine"/> and returns its exit code and output.
        /// </summary>
        Task<Tuple<int, string>> Run(string commandLine, CancellationToken token);
    }
}
