using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Second room acoustics B block of a sound level meter record, kept whole on the record. No
    /// reader in the tree looks into it, so it declares no fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RAB2_t : ISupportByteArrayConversion
    {
    }
}
