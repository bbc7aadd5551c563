/*
 * Exceedance data block: an inline array of SpartanConstants.NumExcd_ records, each holding a
 * count and a duration.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    [Serializable]
    public struct ExcdDataSpartan_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumExcd_)]
        public ExceedanceDataRecordSpartan_t[] excd;
    }
}
