using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Starts daemons and connects to them.
    /// </summary>
    public interface IDaemonFactory
    {
        IStartProcess StartProcess { get; }

        /// <summary>
        /// Starts the daemon <paramref name="serverConfig"/> describes and returns its connection,
        /// or null when the daemon does not answer.
        /// </summary>
        Task<IDaemonConnection> CreateDaemonConnection(IDaemonFactoryValue serverConfig);

        /// <summary>
        /// Gives back a port a daemon no longer uses.
        /// </summary>
        void ReturnPort(ushort port);
    }
}
