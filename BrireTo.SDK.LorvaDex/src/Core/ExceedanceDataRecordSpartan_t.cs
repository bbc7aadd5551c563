/*
 * One exceedance record: two uints, count first and duration second.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using BrireTo.SDK.LorvaDex.Interface;

    [Serializable]
    public struct ExceedanceDataRecordSpartan_t : ISupportByteArrayConversion
    {
        public uint count;
        public uint duration;
    }
}
