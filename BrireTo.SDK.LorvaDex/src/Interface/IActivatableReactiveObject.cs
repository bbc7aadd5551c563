using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A reactive object with an activator.
    /// </summary>
    public interface IActivatableReactiveObject : IReactiveObject, IActivatableViewModel
    {
    }
}
