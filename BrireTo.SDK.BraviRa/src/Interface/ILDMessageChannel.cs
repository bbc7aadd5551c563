using System;
using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Handler of a message arriving on a channel.
    /// </summary>
    public delegate void ChannelMessageHandler<T>(object sender, T message);

    /// <summary>
    /// A two-way message channel to a local server.
    /// </summary>
    public interface ILDMessageChannel<T> : IDisposable
    {
        event EventHandler Connected;
        event EventHandler Disconnected;

        /// <summary>
        /// Raised for each message that is not the answer to a request.
        /// </summary>
        event ChannelMessageHandler<T> Received;

        bool IsConnected { get; }

        /// <summary>
        /// Connects to the host and port the channel was made with.
        /// </summary>
        Task Connect();

        Task Connect(string host, ushort port, bool secure);

        void Disconnect();

        void SendMessage(T message);

        /// <summary>
        /// The next message that arrives.
        /// </summary>
        Task<T> Receive();

        /// <summary>
        /// Sends <paramref name="message"/> and waits up to <paramref name="timeout"/> ms for the
        /// answer carrying its message id.
        /// </summary>
        Task<T> Request(T message, int timeout);
    }
}
