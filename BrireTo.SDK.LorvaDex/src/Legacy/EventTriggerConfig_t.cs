using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Set-up of one event trigger: whether it is on, the level that starts an event and the
    /// minimum duration in seconds.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EventTriggerConfig_t : ISupportByteArrayConversion
    {
        public int Enabled;
        public float Level;
        public float MinDuration;
    }
}
