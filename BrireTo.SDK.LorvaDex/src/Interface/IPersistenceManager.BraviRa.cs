using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Options the meter discovery reads and writes by name.
    /// </summary>
    public partial interface IPersistenceManager
    {
        /// <summary>
        /// The text stored for <paramref name="key"/> (below <paramref name="subKey"/>, or the
        /// general settings when null); null when nothing is stored.
        /// </summary>
        string GetValue(OptionKey key, string subKey = null);

        /// <summary>
        /// Stores <paramref name="value"/> for <paramref name="key"/> (below
        /// <paramref name="subKey"/>, or the general settings when null).
        /// </summary>
        void SetValue<T>(T value, OptionKey key, string subKey = null);

        /// <summary>
        /// Time of day the scheduled meter synchronisation runs, as "H:mm".
        /// </summary>
        string TriggerTime { get; }

        /// <summary>
        /// Minutes before <see cref="TriggerTime"/> in which the synchronisation may start.
        /// </summary>
        int TriggerWindow { get; }

        /// <summary>
        /// First of the local ports handed out to daemons.
        /// </summary>
        ushort HighPort { get; }

        /// <summary>
        /// How many times a meter that does not answer on the network is tried again.
        /// </summary>
        int NetworkRetestCount { get; }

        /// <summary>
        /// Whether the clocks of legacy meters are corrected by the scheduled synchronisation.
        /// </summary>
        bool PerformRTCCorrection { get; }

        /// <summary>
        /// Whether the clocks of meters attached over USB are set by the scheduled
        /// synchronisation.
        /// </summary>
        bool KeepUSBDeviceTimeAccurate { get; }

        /// <summary>
        /// Forgets what is stored for the device whose state is kept in
        /// <paramref name="backingFile"/>.
        /// </summary>
        void RemoveDevice(string backingFile);
    }
}
