using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Criteria of one dose channel: criterion and threshold levels in dB, the exchange rate in dB
    /// and the criterion time in hours.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DoseCriteria_t : ISupportByteArrayConversion
    {
        public float CriterionLevel;
        public float ThresholdLevel;
        public float ExchangeRate;
        public float CriterionTime;
    }
}
