using System;
using BrireTo.SDK.LorvaDex.MetaData;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// What the meter's manufacturing data says about a sound level meter record: the meter type
    /// (which decides how levels are stored), the number of Ln detectors per block and the manifest
    /// of the record's meta blocks.
    /// </summary>
    [Serializable]
    public class SlmManufacturingRecord
    {
        public MeterType MeterType { get; set; }

        public int NumLnDets { get; set; }

        public ManifestMetaBlock Manifest { get; set; }
    }
}
