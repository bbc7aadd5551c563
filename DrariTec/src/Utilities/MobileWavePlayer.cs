using BrireTo.SDK.LorvaDex.Interface;
using Xamarin.Forms;
using System;
using System.Diagnostics;
using System.IO;
using Plugin.SimpleAudioPlayer;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Lets the user play wave files.
    /// </summary>
    public class MobileWavePlayer : ILDWavePlayer
    {
        /// <summary>
        /// Internal player
        /// </summary>
        ISimpleAudioPlayer _player;

        /// <summary>
        /// Initializes a new instance of the <see cref="DrariTec.Utilities.MobileWavePlayer"/> class.
        /// </summary>
        public MobileWavePlayer()
        {
            // CrossSimpleAudioPlayer.Current is the plugin's shared player, so every instance
            // of this class plays through the same player.
            _player = CrossSimpleAudioPlayer.Current;
            CanAccess = _player != null;
        }

        /// <summary>
        /// The length of the wave loaded.
        /// </summary>
        private TimeSpan _totalTime;

        /// <summary>
        /// Returns true if the object was disposed
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Tick updated update event
        /// </summary>
        public event EventHandler<EventArgs> TickUpdate;

        /// <summary>
        /// Handles the end of playback: the last tick, then the stop.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        void _player_PlaybackEnded(object sender, EventArgs e)
        {
            PlaybackState = LDPlaybackState.Stopped;
            TickUpdate?.Invoke(this, EventArgs.Empty);
            PlaybackStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The the volume.
        /// </summary>
        public float Volume
        {
            set
            {
                _player.Volume = value;
            }
        }

        /// <summary>
        /// Gets the playback state.
        /// </summary>
        /// <value>The state of the playback.</value>
        public LDPlaybackState PlaybackState { get; private set; }

        /// <summary>
        /// Sets the current time.
        /// </summary>
        /// <value>The current time.</value>
        public TimeSpan CurrentTime
        {
            set
            {
                _player.Seek(value.TotalSeconds);
            }
        }

        /// <summary>
        /// Gets the total time in the wave file.
        /// </summary>
        /// <value>The total time.</value>
        public TimeSpan TotalTime
        {
            get
            {
                return _totalTime;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:DrariTec.Utilities.MobileWavePlayer"/> can access the player during a playback op.
        /// </summary>
        /// <value><c>true</c> if can access; otherwise, <c>false</c>.</value>
        public bool CanAccess
        {
            private set;
            get;
        }

        /// <summary>
        /// Occurs when playback stopped.
        /// </summary>
        public event EventHandler<EventArgs> PlaybackStopped;

        /// <summary>
        /// Inits the player; the total time is the wave's data size over its bytes a second (the
        /// header's fields at 40 and 28).
        /// </summary>
        /// <param name="source">Source stream</param>
        /// <param name="dynamicGain">Dynamic gain (normally false)</param>
        public void Init(Stream source, bool dynamicGain)
        {
            // The source must be seekable. It is rewound so playback always starts at the
            // beginning, whatever was read before.
            source.Seek(0, SeekOrigin.Begin);
            using (var ms = new MemoryStream())
            {
                source.CopyTo(ms);
                ms.Seek(0, SeekOrigin.Begin);
                byte[] wave = ms.GetBuffer();
                int byteRate = ms.Length >= 44 ? BitConverter.ToInt32(wave, 28) : 0;
                _totalTime = byteRate > 0 ? TimeSpan.FromSeconds((double)BitConverter.ToInt32(wave, 40) / byteRate) : TimeSpan.Zero;
                PlaybackState = LDPlaybackState.Stopped;
                // CrossSimpleAudioPlayer.Current is the plugin's shared player, so every instance
                // of this class loads into the same player.
                _player = CrossSimpleAudioPlayer.Current;
                // The memory copy is disposed as soon as Load returns.
                _player.Load(ms);
            }
        }

        /// <summary>
        /// Pause playback.
        /// </summary>
        public void Pause()
        {
            // The end handler is detached around Pause so this call does not trigger it.
            _player.PlaybackEnded -= _player_PlaybackEnded;
            _player.Pause();
            _player.PlaybackEnded += _player_PlaybackEnded;
            PlaybackState = LDPlaybackState.Paused;
        }

        /// <summary>
        /// As async void, Play returns to the caller at the first await, and its exceptions cannot
        /// be observed by the caller.
        /// </summary>
        public async void Play()
        {
            // The end handler is attached once, for the playback's end.
            _player.PlaybackEnded -= _player_PlaybackEnded;
            _player.PlaybackEnded += _player_PlaybackEnded;
            var player = _player;
            try
            {
                _player.Play();
                PlaybackState = LDPlaybackState.Playing;
            }
            finally
            {
                // This polls IsPlaying once a second, with a tick while it plays, and waits at
                // most one minute, or ten with a debugger attached; the polling goes on after.
                try
                {
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        while (player.IsPlaying)
                        {
                            System.Threading.Thread.Sleep(1000);
                            if (player.IsPlaying)
                            {
                                TickUpdate?.Invoke(this, EventArgs.Empty);
                            }
                        }
                    }).WaitAsync(Debugger.IsAttached ? TimeSpan.FromMinutes(10) : TimeSpan.FromMinutes(1));
                }
                catch (TimeoutException)
                {
                }
            }
        }

        /// <summary>
        /// Stop playback.
        /// </summary>
        public void Stop()
        {
            _player.PlaybackEnded -= _player_PlaybackEnded;
            _player.Stop();
            _player.PlaybackEnded += _player_PlaybackEnded;
            PlaybackState = LDPlaybackState.Stopped;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:DrariTec.Utilities.MobileWavePlayer"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Guards against Dispose being called before Init has created a player.
                    if (_player != null)
                    {
                        _player.PlaybackEnded -= _player_PlaybackEnded;

                        if (_player.IsPlaying)
                        {
                            _player.Stop();
                        }
                    }
                }

                // After disposal _player is null, so the other members must not be called again.
                _player = null;

                disposedValue = true;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Releases all resources used by this <see cref="T:DrariTec.Utilities.MobileWavePlayer"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
