using System;
using BrireTo.SDK.LorvaDex.Utilities;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class MobileAudioPlayer : AudioPlayer
    {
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
            // No player is connected, so there is no position to read.
            if (_isConnected == false)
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
    }
}
