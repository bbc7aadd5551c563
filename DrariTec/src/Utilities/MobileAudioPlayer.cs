using System;
using BrireTo.SDK.LorvaDex.Utilities;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class MobileAudioPlayer : AudioPlayer
    {
        /// <summary>
        /// The phone's own player plays the sound; the position is read from it in seconds.
        /// </summary>
        private new readonly ISimpleAudioPlayer _player = CrossSimpleAudioPlayer.Current;
        private bool _isLoaded;
        private double _position;

        /// <summary>
        /// Polls the playback position once a second. The timer keeps running for as long as the
        /// callback returns true, which it always does.
        /// </summary>
        public MobileAudioPlayer()
        {
            Device.StartTimer(new TimeSpan(0, 0, 1), () =>
            {
                Timer_Tick(this, EventArgs.Empty);
                return true;
            });
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            // No sound is loaded, so there is no position to read.
            if (_isLoaded == false)
            {
                return;
            }
            else
            {
                OnPositionChange(ref _position, _player.CurrentPosition);
            }
        }

        public override TimeSpan Position
        {
            set
            {
                // The plugin seeks in seconds, so 90 seconds is passed as 90.0.
                _player.Seek(value.TotalSeconds);
            }
        }

        /// <summary>
        /// The length of the sound loaded, as the phone's player gives it.
        /// </summary>
        public override TimeSpan Length => TimeSpan.FromSeconds(_player.Duration);

        protected override void Paused()
        {
            _player.Pause();
        }

        protected override void Stopped()
        {
            _player.Stop();
        }

        protected override void Started()
        {
            _player.Play();
        }

        public override bool Load(byte[] buffer)
        {
            return buffer != null && Load(new System.IO.MemoryStream(buffer));
        }

        /// <summary>
        /// Hands the sound to the phone's player; the position is followed once it is loaded.
        /// </summary>
        public override bool Load(System.IO.Stream source)
        {
            _isLoaded = source != null && _player.Load(source);
            _position = 0;
            return _isLoaded;
        }

        /// <summary>
        /// Keeps the new position and tells the listeners when it moved.
        /// </summary>
        private void OnPositionChange(ref double position, double value)
        {
            if (position == value)
                return;
            position = value;
            UpdateTimes(new TimeUpdateEventArgs(value));
        }
    }
}
