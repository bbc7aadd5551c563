using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// First room acoustics level block of a sound level meter record: the raw B, C and D levels
    /// (read as whole numbers), the R8 and R6 levels, the acoustic values and the Dn/Den results.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RAL1_t : ISupportByteArrayConversion
    {
        public uint RBL1;
        public uint RCL1;
        public uint RDL1;
        public float R8L1;
        public float R6L1;
        public float AcP1000000;
        public float Ac;
        public float AIn;
        public float DnL1;
        public float DenL1;
    }
}
