using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Calibration block: the calibration state bits of the last calibration.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LastCalVal_t : ISupportByteArrayConversion
    {
        public int CalBit;
    }
}
