namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// How a meter is reached; None is 0.
    /// </summary>
    public enum ConnectionType
    {
        None = 0,
        Network = 1,
        LD = 2,
        LDLEG = 3,
        BLE = 4
    }
}
