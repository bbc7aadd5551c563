namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Run state of a meter and of a requested run-state change; Unknown is 0.
    /// </summary>
    public enum RunState
    {
        Unknown = 0,
        Stop = 1,
        Start = 2,
        StopStart = 3,
        StartStop = 4,
        PowerUp = 5,
        Sleep = 6,
        Off = 7,
        Waiting = 8,
        Running = 9
    }
}
