namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Category of a measurement object read from a sound level meter record: overall (whole
    /// measurement) results, results tracked per interval, event results and the position fix.
    /// </summary>
    public enum MeasObjCat
    {
        nMObjOverallSinean,
        nMObjTrackingSinean,
        nMObjEventSinean,
        nMObjLocationSinean
    }
}
