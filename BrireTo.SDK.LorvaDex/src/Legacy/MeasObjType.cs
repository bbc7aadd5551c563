namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Kind of a measurement object read from a sound level meter record; with its category and its
    /// block number it finds the object again in the record.
    /// </summary>
    public enum MeasObjType
    {
        nMObjGenLevelSinean,
        nMObjDetectorSinean,
        nMObjSpectrumSinean,
        nMObjDoseSinean,
        nMObjFftTimeSinean,
        nMObjEventSinean,
        nMObjGpsSinean,
        nMObjAbtsLevelSinean
    }
}
