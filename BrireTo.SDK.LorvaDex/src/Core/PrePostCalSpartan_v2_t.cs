namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Calibration made before or after a measurement (layout version 2): when it was made, the
    /// level read, the offset applied and the microphone sensitivity.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PrePostCalSpartan_v2_t : ISupportByteArrayConversion
    {
        public uint timestamp;
        public float level;
        public float offset;
        public float sensitivity;
    }
}
