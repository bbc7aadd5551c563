using System;
using System.Threading;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// How a meter view model reaches its meter: the known meter entry and, while connected, the
    /// connection.
    /// </summary>
    public class MeterConnection
    {
        public MeterConnection(KnownMeterEntry entry, ILDConnection connection = null)
        {
            Entry = entry;
            Connection = connection;
        }

        public KnownMeterEntry Entry { get; }

        public ILDConnection Connection { get; set; }

        public MeterType MeterType => Connection?.MeterType ?? Entry?.MeterType ?? MeterType.Unknown;

        /// <summary>
        /// Whether the application can work with the meter: a meter of a model it knows (the model
        /// 130 and later families).
        /// </summary>
        public bool IsSupported => MeterType >= MeterType.M130;
    }

    /// <summary>
    /// What every meter view model does with its connection: notices when the meter stops
    /// answering. Each answer restarts a countdown; when it runs out, <see cref="ConnectionLost"/>
    /// is raised.
    /// </summary>
    public class MeterCommonCommands : IDisposable
    {
        private readonly object _gate = new object();
        private Timer _countdown;
        private TimeSpan _timeout;

        public MeterCommonCommands(TimeSpan timeout)
        {
            _timeout = timeout;
        }

        public event EventHandler ConnectionLost;

        /// <summary>
        /// How long the meter may stay silent.
        /// </summary>
        public TimeSpan Timeout
        {
            get
            {
                lock (_gate)
                {
                    return _timeout;
                }
            }
            set
            {
                lock (_gate)
                {
                    _timeout = value;
                }
            }
        }

        /// <summary>
        /// Starts the countdown again.
        /// </summary>
        public void StartCountdownToConnectionLoss()
        {
            lock (_gate)
            {
                if (_countdown == null)
                {
                    _countdown = new Timer(_ => ConnectionLost?.Invoke(this, EventArgs.Empty), null, _timeout, System.Threading.Timeout.InfiniteTimeSpan);
                }
                else
                {
                    _countdown.Change(_timeout, System.Threading.Timeout.InfiniteTimeSpan);
                }
            }
        }

        /// <summary>
        /// Stops the countdown.
        /// </summary>
        public void StopCountdown()
        {
            lock (_gate)
            {
                _countdown?.Change(System.Threading.Timeout.InfiniteTimeSpan, System.Threading.Timeout.InfiniteTimeSpan);
            }
        }

        public void Dispose()
        {
            lock (_gate)
            {
                _countdown?.Dispose();
                _countdown = null;
            }
        }
    }
}
