namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Marks the object a meter model sends its commands through. The adapters differ per
    /// transport, so each exposes its own command methods.
    /// </summary>
    public interface ICommAdapter
    {
    }
}
