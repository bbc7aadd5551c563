using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// Situations in which the user interface should tell the user something about a meter.
    /// </summary>
    public enum UimUseContext
    {
        SlmServerCertificateExpired
    }

    /// <summary>
    /// Meter features whose state the user interface tracks.
    /// </summary>
    public enum TrackableFeature
    {
        SlmServerCertificateExpired
    }

    /// <summary>
    /// Whether a tracked feature changed.
    /// </summary>
    public enum TrackableFeatureState
    {
        Changed,
        NoChange
    }

    /// <summary>
    /// A tracked feature of one meter, with its state and why it is reported.
    /// </summary>
    public class UimTrackingInfo
    {
        public UimTrackingInfo(KnownMeterEntry device, TrackableFeature feature, TrackableFeatureState state = TrackableFeatureState.Changed, string reason = null)
        {
            Device = device;
            Feature = feature;
            State = state;
            Reason = reason;
        }

        public KnownMeterEntry Device { get; }

        public TrackableFeature Feature { get; }

        public TrackableFeatureState State { get; }

        public string Reason { get; }
    }

    /// <summary>
    /// Passes what the user interface should track from the meter discovery to whoever shows it.
    /// </summary>
    public class UimTrackingManager
    {
        public static UimTrackingManager Instance { get; } = new UimTrackingManager();

        /// <summary>
        /// Raised when a situation arises that the user should be told about.
        /// </summary>
        public event EventHandler<UimUseContextChangedEventArgs> UimUseContextChanged;

        /// <summary>
        /// Raised when a tracked feature of a meter changes back.
        /// </summary>
        public event EventHandler<TrackingChangeEventArgs> TrackingChangeHasOccurred;

        public void BroadcastUimUseContextChanged(UimUseContextChangedEventArgs e)
        {
            UimUseContextChanged?.Invoke(this, e);
        }

        public void BroadcastTrackingChangeHasOccurred(TrackingChangeEventArgs e)
        {
            TrackingChangeHasOccurred?.Invoke(this, e);
        }

        public class UimUseContextChangedEventArgs : EventArgs
        {
            public UimUseContextChangedEventArgs(UimUseContext context, UimTrackingInfo info)
            {
                Context = context;
                Info = info;
            }

            public UimUseContext Context { get; }

            public UimTrackingInfo Info { get; }
        }

        public class TrackingChangeEventArgs : EventArgs
        {
            public TrackingChangeEventArgs(UimTrackingInfo info)
            {
                Info = info;
            }

            public UimTrackingInfo Info { get; }
        }
    }
}
