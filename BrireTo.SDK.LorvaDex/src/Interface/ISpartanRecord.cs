using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A record of the block-structured meter family: file manifest, settings, overall data and
    /// the time history, session log, interval and sound record lists.
    /// </summary>
    public interface ISpartanRecord : ILDRecord
    {
        ManifestBlockSpartan_t FileManifest { get; set; }

        SysSettingsSpartan_t SysSettings { get; set; }

        MeasSettingsSpartan_t MeasSettings { get; set; }

        DeviceInfoSpartan_t DeviceInfo { get; set; }

        OverallDataSpartan_t OverallData { get; set; }

        LnStatConfig LnStatConfig { get; set; }

        IList<TimeHistoryEntry_t> TimeHistory { get; set; }

        int NumberTimeHistoryRecords { get; }

        float? ThPeriod { get; set; }

        IList<SessionLogEntry_t> SessionLog { get; set; }

        IList<SpartanInterval> Intervals { get; set; }

        IList<SpartanSoundRecord> SoundRecords { get; set; }

        IList<string> Notes { get; set; }

        IList<uint> Options { get; set; }
    }
}
