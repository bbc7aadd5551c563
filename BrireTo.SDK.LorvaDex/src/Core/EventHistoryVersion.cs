namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// The value is one less than the version named in the comment; Base is 3 but marks version 4.
    /// </summary>
    public enum EventHistoryVersion
    {
        Base = 3,    //  {version 4} - 4 bytes per second.  [D-SPL-OBA-WRD-EVI-1.0.4.0.0_Event_History_Division.DOC]
        AnyData = 4,    //  {version 5} - variable amount of data per second.  [D-SPL-OBA-WRD-EVI-1.0.5.0.0_Event_History_Division.DOC]
    }
}
