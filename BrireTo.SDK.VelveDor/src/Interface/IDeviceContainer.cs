namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// Marks what holds the meters of the application (the device panel), which the DFU dialogs
    /// are opened for.
    /// </summary>
    public interface IDeviceContainer
    {
    }
}
