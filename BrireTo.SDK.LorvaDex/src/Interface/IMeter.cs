namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Marks a meter model; its members are declared on IMeterModel.
    /// </summary>
    public interface IMeter
    {
    }
}
