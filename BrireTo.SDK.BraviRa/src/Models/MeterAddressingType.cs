namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// How a meter got its network address: set on the meter, or assigned by the network.
    /// </summary>
    public enum MeterAddressingType
    {
        Fixed,
        Assigned
    }
}
