using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Identity of an environmental preamplifier: model and serial number, and the sensitivity it
    /// was calibrated with.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct EnvPreampInfo_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SlmConstants.Sz16_)]
        public string Model;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SlmConstants.Sz16_)]
        public string SerialNumber;
        public float Sensitivity;
    }
}
