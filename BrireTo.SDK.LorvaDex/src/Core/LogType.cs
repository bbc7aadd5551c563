using System;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Which log (or output channel) an entry belongs to. Flags, so a component can log to
    /// several channels at once, e.g. <see cref="ConsoleAndMemory"/>.
    /// </summary>
    [Flags]
    public enum LogType
    {
        None = 0,
        GeneralLog = 1 << 0,
        MeterUpgradeLog = 1 << 1,
        ConnectionLog = 1 << 2,
        FileExportLog = 1 << 3,
        CommandLine = 1 << 4,
        Debug = 1 << 5,
        FILE = 1 << 6,
        NETWORK = 1 << 7,
        Error = 1 << 8,
        Info = 1 << 9,
        Console = 1 << 10,
        Memory = 1 << 11,
        ConsoleAndMemory = Console | Memory
    }
}
