using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Waits for a task while the platform keeps its message loop running.
    /// </summary>
    public interface ITimer
    {
        void WaitTaskWhilePumping(Task task);
    }
}
