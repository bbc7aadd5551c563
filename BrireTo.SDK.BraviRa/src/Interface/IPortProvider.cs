namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Hands out local ports for daemons.
    /// </summary>
    public interface IPortProvider
    {
        /// <summary>
        /// A port for the channel <paramref name="channelName"/>: its reserved port when the name
        /// is a named port, otherwise a free one.
        /// </summary>
        ushort GetPort(string channelName);

        /// <summary>
        /// Gives back a port taken with <see cref="GetPort"/>.
        /// </summary>
        void ReturnPort(ushort port);
    }
}
