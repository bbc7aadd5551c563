namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Ports reserved by name, as offsets from the base port; LAST marks the end of the named
    /// ports.
    /// </summary>
    public enum PortName : ushort
    {
        Default = 0,
        LAST
    }
}
