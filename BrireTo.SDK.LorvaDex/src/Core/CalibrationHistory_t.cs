/*
 * Calibration history layout: an inline array of SpartanConstants.NumCalibrationHistory_ entries,
 * each holding a float value followed by a uint timestamp.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    [Serializable]
    public struct CalibrationSpartan_t : ISupportByteArrayConversion
    {
        public float value;
        public uint timestamp;
    }

    [Serializable]
    public struct CalibrationHistorySpartan_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumCalibrationHistory_)]
        public CalibrationSpartan_t[] calibrations;
    }
}
