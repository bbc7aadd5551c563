namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// What a <see cref="ConnectionEventArgs"/> reports.
    /// </summary>
    public enum ConnectionEventType
    {
        NetworkDeviceFound,
        NetworkDeviceLost,
        LocalDeviceFound,
        LocalDeviceLost
    }
}
