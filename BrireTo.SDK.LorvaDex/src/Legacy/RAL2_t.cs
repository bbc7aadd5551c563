using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Second room acoustics level block of a sound level meter record: the raw B, C and D levels
    /// (read as whole numbers), the R8 and R6 levels and the Dn/Den results.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RAL2_t : ISupportByteArrayConversion
    {
        public uint RBL2;
        public uint RCL2;
        public uint RDL2;
        public float R8L2;
        public float R6L2;
        public float DnL2;
        public float DenL2;
    }
}
