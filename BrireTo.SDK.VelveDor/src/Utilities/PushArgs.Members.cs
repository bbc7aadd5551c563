namespace BrireTo.SDK.VelveDor.Utilities
{
    public partial class SettingsPushArgs
    {
        /// <summary>
        /// A step of a settings push: <paramref name="progress"/> of <paramref name="total"/>, the
        /// last one with <paramref name="success"/>; <paramref name="isError"/> when the push could
        /// not run.
        /// </summary>
        public SettingsPushArgs(string message, int progress = 0, int total = 0, bool success = false, bool isError = false)
        {
            _message = message;
            Progress = progress;
            Total = total;
            Success = success;
            IsError = isError;
        }

        public int Progress { get; }

        public int Total { get; }

        /// <summary>
        /// True on the last step when the settings went in.
        /// </summary>
        public bool Success { get; }

        /// <summary>
        /// True when the push could not run at all.
        /// </summary>
        public bool IsError { get; }

        /// <summary>
        /// True when a meter took none of the settings and was passed over.
        /// </summary>
        public bool SkippedEvent { get; set; }

        /// <summary>
        /// The text of the step.
        /// </summary>
        public string StatusMessage => _message;

        /// <summary>
        /// What the step means for the dialog: an error, the start (step 0), the settings read
        /// (step 1), the end (the last step), or a group sent.
        /// </summary>
        public PushStatus SignalingCommand
        {
            get
            {
                if (IsError)
                {
                    return PushStatus.sPARAMETER_ERROR;
                }
                if (Total > 0 && Progress >= Total)
                {
                    return PushStatus.sPUSH_DONE;
                }
                if (Progress == 0)
                {
                    return PushStatus.sPUSH_START;
                }
                return Progress == 1 ? PushStatus.sSEND_READY : PushStatus.sSTATUS_READY;
            }
        }
    }

    public partial class ProgressPushArgs
    {
        /// <summary>
        /// How far the upload is, in percent.
        /// </summary>
        public int UploadProgress { get; set; }

        /// <summary>
        /// Text to show in place of the percentage; null for none.
        /// </summary>
        public string DialogOutput { get; set; }

        public bool Visible => _isVisible;
    }
}
