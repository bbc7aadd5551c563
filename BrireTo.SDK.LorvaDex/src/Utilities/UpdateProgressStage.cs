namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// The phases of a meter update, in the order an update goes through them; a failed check
    /// against the cloud ends it early.
    /// </summary>
    public enum Stage
    {
        IdentificationStage,
        DownloadStage,
        UpdateStage,
        CloudCheckFailure
    }

    /// <summary>
    /// Where a meter update stands: its phase and the text shown for it. A new instance is made
    /// for each step, so observers can tell steps apart by reference.
    /// </summary>
    public class UpdateProgressStage
    {
        public UpdateProgressStage(Stage stage, string message = null)
        {
            Stage = stage;
            Message = message;
        }

        public Stage Stage { get; }

        public string Message { get; }

        public override string ToString() => string.IsNullOrEmpty(Message) ? Stage.ToString() : $"{Stage}: {Message}";
    }
}
