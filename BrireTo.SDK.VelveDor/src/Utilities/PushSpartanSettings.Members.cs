using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// The outcome of a push, taken from the steps it reports, and the push as one awaitable call.
    /// </summary>
    public partial class PushSpartanSettings
    {
        public PushSpartanSettings()
        {
            SendMessageReceivers += RecordOutcome;
        }

        /// <summary>
        /// Why the push failed; empty while it did not.
        /// </summary>
        public string ExceptionMessage { get; private set; } = string.Empty;

        /// <summary>
        /// How sending ended, as an <see cref="SdSend"/> code.
        /// </summary>
        public int ExceptionCode { get; private set; } = (int)SdSend.SDSEND_OK;

        /// <summary>
        /// The step reported last.
        /// </summary>
        public PushStatus StatusMessage { get; private set; } = PushStatus.sSTATUS_READY;

        /// <summary>
        /// The meter being pushed to while its steps are reported; null before and after.
        /// </summary>
        public ISpartanMeterViewModel Current { get; private set; }

        /// <summary>
        /// Pushes the settings file read into <paramref name="settingsFile"/> into each compatible
        /// meter of <paramref name="meters"/>; true when the settings went in. A failure, or a
        /// cancel, is kept in <see cref="ExceptionMessage"/> and <see cref="ExceptionCode"/>.
        /// </summary>
        public async Task<bool> PushSpartanSettingsAsync<T>(IList<T> meters, JsonSettingsFileIO settingsFile, bool isX21)
            where T : ISpartanMeterViewModel
        {
            ExceptionMessage = string.Empty;
            ExceptionCode = (int)SdSend.SDSEND_OK;
            StatusMessage = PushStatus.sSTATUS_READY;
            try
            {
                await PushSpartanSettingsIntoMeter(settingsFile, settingsFile?.FilePath, isX21, meters).ConfigureAwait(false);
                if (_cancelPush && ExceptionCode == (int)SdSend.SDSEND_OK)
                {
                    ExceptionCode = (int)SdSend.SDSEND_SEND_CANCELLED;
                }
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                ExceptionCode = (int)SdSend.SDSEND_COMM_ERROR;
            }

            return string.IsNullOrEmpty(ExceptionMessage) && ExceptionCode == (int)SdSend.SDSEND_OK;
        }

        /// <summary>
        /// Keeps what a step says about the outcome (the first meter that did not end well decides
        /// it) and passes its progress on.
        /// </summary>
        private void RecordOutcome(PushSpartanSettings push, SettingsPushArgs e)
        {
            StatusMessage = e.SignalingCommand;
            if (e.IsError)
            {
                ExceptionMessage = e.StatusMessage;
                ExceptionCode = (int)SdSend.SDSEND_COMM_ERROR;
            }
            else if (e.Total > 0 && e.Progress >= e.Total && ExceptionCode == (int)SdSend.SDSEND_OK)
            {
                ExceptionCode = (int)(e.Success ? SdSend.SDSEND_OK : _cancelPush ? SdSend.SDSEND_SEND_CANCELLED : SdSend.SDSEND_COMM_ERROR);
            }

            if (e.Total > 0)
            {
                SendProgressReceivers?.Invoke(this, new ProgressPushArgs
                {
                    IsVisible = e.Progress < e.Total,
                    UploadProgress = e.Progress * 100 / e.Total,
                });
            }
        }
    }
}
