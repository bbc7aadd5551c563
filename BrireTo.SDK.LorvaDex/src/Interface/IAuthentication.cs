namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Marks an object that authenticates against a meter; its members are declared on
    /// IMeterModel.
    /// </summary>
    public interface IAuthentication
    {
    }
}
