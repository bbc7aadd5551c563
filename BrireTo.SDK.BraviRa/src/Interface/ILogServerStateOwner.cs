using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// A connection (or a connection's sub-state) that keeps a log of the legacy server link.
    /// </summary>
    public interface ILogServerStateOwner
    {
        /// <summary>
        /// Log of the legacy link; null when the owner keeps none.
        /// </summary>
        ILogFile LDLegLog { get; }
    }
}
