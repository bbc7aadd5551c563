using System;
using System.IO;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// State of a wave player.
    /// </summary>
    public enum LDPlaybackState
    {
        Stopped,
        Playing,
        Paused
    }

    /// <summary>
    /// Plays one wave stream.
    /// </summary>
    public interface ILDWavePlayer : IDisposable
    {
        event EventHandler<EventArgs> TickUpdate;
        event EventHandler<EventArgs> PlaybackStopped;

        float Volume { set; }
        LDPlaybackState PlaybackState { get; }
        TimeSpan CurrentTime { set; }
        TimeSpan TotalTime { get; }

        /// <summary>
        /// False when the audio device cannot be used.
        /// </summary>
        bool CanAccess { get; }

        void Init(Stream source, bool dynamicGain);
        void Play();
        void Pause();
        void Stop();
    }
}
