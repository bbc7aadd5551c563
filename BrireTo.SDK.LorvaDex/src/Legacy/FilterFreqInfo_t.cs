using System;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One row of a band filter table: the nominal frequency the band is named by, its exact
    /// centre and its lower and upper edge, all in Hz.
    /// </summary>
    [Serializable]
    public struct FilterFreqInfo_t
    {
        public float Nominal;
        public float Center;
        public float LowerEdge;
        public float UpperEdge;
    }
}
