/*
 * Byte offsets of int-sized fields in a buffer, where names share values. FreeMemory, RunTime and
 * NumBlocks are 0, TotalMemory, ExternalVolts, FileName and OneInt are 4, and BatteryVolts is 12.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum ByteOffset
    {
        Zero        = 0,
        FreeMemory  = 0,
        TotalMemory = FreeMemory    +   sizeof(int),
        NumberOfFiles   =   TotalMemory + sizeof(int),
        RunTime         = Zero,
        ExternalVolts   =   FreeMemory + sizeof(int),
        UsbVolts        =   ExternalVolts + sizeof(int),
        BatteryVolts    =   UsbVolts + sizeof(int),
        FileName        =   FreeMemory + sizeof(int),
        NumBlocks       =   Zero,
        BlockSize       =   NumBlocks + sizeof(int),
        OneInt          =   FreeMemory + sizeof(int),
    }
}
