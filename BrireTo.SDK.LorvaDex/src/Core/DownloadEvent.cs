/*
 * Defines the download trigger settings and gives each one the name shown for it; the stored
 * values run from 0 to 3.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Download trigger setting; Default defers to a wider default.
    /// </summary>
    public enum DownloadEvent
    {
        [DisplayString("", DisplayStringType.DisplayString, Name = "Use Default")]
        Default     =   0,
        [DisplayString("", DisplayStringType.DisplayString, Name = "Off")]
        ManualOnly  =   1,
        [DisplayString("", DisplayStringType.DisplayString, Name = "On Connect")]
        Automatic   =   2,
        /// <summary>
        /// None is a separate value here, 3, unlike DownloadCause, where None is the same as
        /// Unknown at 0.
        /// </summary>
        [DisplayString("", DisplayStringType.DisplayString, Name = "None")]
        None        =   3,
    }
}
