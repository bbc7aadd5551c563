/*
 * Tracks which sessions are open on connection-server channels and reports each one opening or
 * closing. AddChannel subscribes to a channel's Received and Disconnected events. A received
 * message whose id matches no session and no beacon creates a Session, numbered from a running
 * counter. A disconnect removes every session of that channel and unsubscribes from it. The
 * session list and channel set share one lock, and events are raised only after it is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// Keeps the sessions and beacons of the connection-server channels. A message with a session
    /// id not seen before opens a session; a channel that disconnects closes its sessions. While
    /// paused, no change is reported; while not listening, messages are not looked at.
    /// </summary>
    public class ConnectionAggregator
    {
        private readonly object _sync = new object();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly HashSet<ILDMessageChannel<JObject>> _channels = new HashSet<ILDMessageChannel<JObject>>();
        /// <summary>
        /// Starts at 1 and only grows, so a closed session's number is never handed out again;
        /// events carry this number, not the string id.
        /// </summary>
        private int _nextNumber = 1;
        private bool _listening = true;

        public ConnectionAggregator(ILogProvider logProvider)
        {
            Log = logProvider?.GetLogFile(typeof(ConnectionAggregator));
        }

        /// <summary>
        /// Raised when a session opens or closes.
        /// </summary>
        public event EventHandler<ConnectionAggregationEventArgs> ConnectionChange;

        public ILogFile Log { get; }

        public bool Pause { get; set; }

        /// <summary>
        /// Channel_Received reads this without the lock. While false, incoming messages open no
        /// sessions, but disconnects still close them.
        /// </summary>
        public bool Listening
        {
            get => _listening;
            set => _listening = value;
        }

        public IEnumerable<Session> Sessions
        {
            get
            {
                lock (_sync)
                {
                    // The list is copied under the lock, so callers can enumerate it while
                    // channels add or remove sessions.
                    return _sessions.ToList();
                }
            }
        }

        public IEnumerable<Beacon> Beacons
        {
            get
            {
                lock (_sync)
                {
                    return _sessions.SelectMany(s => s.Beacons).ToList();
                }
            }
        }

        /// <summary>
        /// Starts following the messages of <paramref name="channel"/>; a channel already followed
        /// is not added again.
        /// </summary>
        public void AddChannel(ILDMessageChannel<JObject> channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }
            lock (_sync)
            {
                // Add returns false for a channel already in the set; returning before subscribing
                // keeps each handler attached once per channel.
                if (!_channels.Add(channel))
                {
                    return;
                }
            }
            channel.Received += Channel_Received;
            channel.Disconnected += Channel_Disconnected;
        }

        private void Channel_Received(object sender, JObject message)
        {
            if (!_listening)
            {
                return;
            }
            string id = ConnectionProperties.FromJObject(message).ID;
            if (id == null)
            {
                return;
            }
            Session opened = null;
            lock (_sync)
            {
                // An id already known as a session, or as a beacon of any session, opens nothing.
                // For example, a message from beacon "b1" of session "s1" creates no new session.
                if (!_sessions.Any(s => s.ID == id) && !_sessions.Any(s => s.Beacons.Any(b => b.ID == id)))
                {
                    opened = new Session(id, _nextNumber++, sender as ILDMessageChannel<JObject>);
                    _sessions.Add(opened);
                }
            }
            if (opened != null)
            {
                Log?.Debug($"Session {opened.ID} opened");
                // Raised after the lock is released, so handlers run without holding it.
                Raise(opened, ConnectionAggregationType.FoundConnection);
            }
        }

        private void Channel_Disconnected(object sender, EventArgs e)
        {
            List<Session> closed;
            lock (_sync)
            {
                // Sessions are matched by reference to the channel that raised the event. They are
                // collected before removal so each one can still be reported as closed.
                closed = _sessions.Where(s => ReferenceEquals(s.Channel, sender)).ToList();
                _sessions.RemoveAll(s => ReferenceEquals(s.Channel, sender));
                _channels.Remove(sender as ILDMessageChannel<JObject>);
            }
            // The channel was also removed from the set, so after unsubscribing a later AddChannel
            // can follow it again.
            if (sender is ILDMessageChannel<JObject> channel)
            {
                channel.Received -= Channel_Received;
                channel.Disconnected -= Channel_Disconnected;
            }
            foreach (Session session in closed)
            {
                Log?.Debug($"Session {session.ID} closed");
                Raise(session, ConnectionAggregationType.LostConnection);
            }
        }

        private void Raise(Session session, ConnectionAggregationType type)
        {
            // Changes made while Pause is set are dropped and never delivered later.
            if (!Pause)
            {
                ConnectionChange?.Invoke(this, new ConnectionAggregationEventArgs { Id = session.Number, Type = type });
            }
        }
    }
}
