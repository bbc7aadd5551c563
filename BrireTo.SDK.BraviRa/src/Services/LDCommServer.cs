using System;
using System.Collections.Generic;
using BrireTo.SDK.BraviRa.Interface;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// State shared by the communications with the legacy meters: the server clock, and the
    /// devices whose links are held open until released.
    /// </summary>
    public class LDCommServer
    {
        private readonly HashSet<IDaemonConnection> _held = new HashSet<IDaemonConnection>();

        public static LDCommServer Instance { get; } = new LDCommServer();

        public ServerLogger Logger { get; } = new ServerLogger();

        /// <summary>
        /// Devices whose link is kept open until they are released.
        /// </summary>
        public ICollection<IDaemonConnection> DevicesWithHoldForRelease => _held;
    }

    /// <summary>
    /// Time stamps of the communications log, in UTC corrected by the offset of this machine's
    /// clock from the server's.
    /// </summary>
    public class ServerLogger
    {
        private long _correctionTicks;

        /// <summary>
        /// How far this machine's clock is behind the server's.
        /// </summary>
        public TimeSpan ClockCorrection
        {
            get => TimeSpan.FromTicks(System.Threading.Interlocked.Read(ref _correctionTicks));
            set => System.Threading.Interlocked.Exchange(ref _correctionTicks, value.Ticks);
        }

        /// <summary>
        /// Takes the correction from a time the server reported as its current UTC time.
        /// </summary>
        public void SetServerTime(DateTime serverUtc)
        {
            ClockCorrection = serverUtc.ToUniversalTime() - DateTime.UtcNow;
        }

        public DateTime GetUTCCorrectedServerTime()
        {
            return DateTime.UtcNow + ClockCorrection;
        }
    }
}
