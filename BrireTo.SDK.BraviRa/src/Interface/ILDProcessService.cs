namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Starts and stops the local connection server.
    /// </summary>
    public interface ILDProcessService
    {
        string ConnectionServerPath { set; }

        bool IsConnectionServerRunning { get; }

        void LaunchConnectionServer();

        void KillConnectionServer();
    }
}
