using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Quality indicators of one band's reverberation result: curvature in percent and the standard
    /// deviations of T20 and T30.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RT60_QI_t : ISupportByteArrayConversion
    {
        public float Curvature;
        public float T20StdDev;
        public float T30StdDev;
    }
}
