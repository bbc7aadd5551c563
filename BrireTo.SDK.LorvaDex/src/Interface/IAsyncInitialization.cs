using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// An object that finishes initializing asynchronously; await Initialization before use.
    /// </summary>
    public interface IAsyncInitialization
    {
        Task Initialization { get; }
    }
}
