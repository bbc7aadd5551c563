namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// A daemon connection to a meter of the older (legacy) protocol.
    /// </summary>
    public interface ILDLegConnection : IDaemonConnection
    {
        /// <summary>
        /// True when the meter speaks the newer high-level protocol as well.
        /// </summary>
        bool SupportsHLD { get; }
    }
}
