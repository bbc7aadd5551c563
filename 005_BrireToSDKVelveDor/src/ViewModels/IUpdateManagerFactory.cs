namespace BrireTo.SDK.VelveDor.ViewModels
{
    /// <summary>
    /// Marks the factory the application registers for the update managers of its meters.
    /// </summary>
    public interface IUpdateManagerFactory
    {
    }
}
