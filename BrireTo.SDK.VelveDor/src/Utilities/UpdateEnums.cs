namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// What a meter update installs: none running, the application firmware, an options file, or
    /// the integrated ET add-on.
    /// </summary>
    public enum UpdateKind
    {
        None,
        App,
        Options,
        IntEt
    }

    /// <summary>
    /// Where the progress of a meter update is shown.
    /// </summary>
    public enum UpdateProgressView
    {
        Hidden,
        Panel,
        Dialog
    }

    /// <summary>
    /// Whether an element of a meter's view shows.
    /// </summary>
    public enum VisibleState
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>
    /// What the device panel's multi-select column is being used for.
    /// </summary>
    public enum MultiSelectEvent
    {
        None,
        FirmwareUpdate,
        PushSettings
    }

    /// <summary>
    /// The run mode a Spartan meter reports.
    /// </summary>
    public enum SpartanRunState
    {
        Stopped,
        Running,
        Paused
    }

    /// <summary>
    /// Where update files are looked for.
    /// </summary>
    public enum Scope
    {
        Local,
        Cloud
    }

    /// <summary>
    /// The state of the port a meter is reached over.
    /// </summary>
    public enum PortState
    {
        Closed,
        Opening,
        Ready,
        Busy
    }

    /// <summary>
    /// Commands a meter view model sends to its meter.
    /// </summary>
    public enum MeterCommandEnum
    {
        OkayEnableOptions
    }

    /// <summary>
    /// The platform the application runs on.
    /// </summary>
    public enum DevicePlatform
    {
        Windows,
        MacOS,
        Linux,
        Edge,
        Android,
        iOS
    }
}
