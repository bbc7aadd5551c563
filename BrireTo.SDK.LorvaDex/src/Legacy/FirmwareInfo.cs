using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Firmware and hardware versions a meter wrote into a record.
    /// </summary>
    [Serializable]
    public class FirmwareInfo
    {
        public string SingleBoardFirmware { get; set; } = string.Empty;

        public string HardwareVersionString { get; set; } = string.Empty;
    }
}
