using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Summary of the event time history: the event stamp, then the number of milliseconds kept
    /// before and after each event.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SlmEventSummary_t : ADevEventStamp
    {
        public int NumPreEvent;
        public int NumPostEvent;
    }
}
