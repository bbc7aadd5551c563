using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Dose block. Its last field is the pre-dose time; blocks written without it are 4 bytes
    /// shorter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DoseLevels_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Pre-dose time in seconds.
        /// </summary>
        public uint PreDoseTime;
    }
}
