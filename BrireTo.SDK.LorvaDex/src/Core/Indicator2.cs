namespace BrireTo.SDK.LorvaDex.Core
{
    using System;

    /// <summary>
    /// Second set of device status bits.
    /// </summary>
    [Flags]
    public enum Indicator2 : uint
    {
        None = 0,

        CurrentMeasInProgress = 0x00000001, ///< Current measurement is in progress
        CurrentMeasInterrupted = 0x00000002,    ///< Current measurement was interrupted by reset or fault

        PTBConfigValid = 0x00000004, ///< Device-specific config values written to memory

        PrinterGraphics = 0x00000008, ///< Printer has graphics capability

        /// <summary>
        /// Three-bit agency field from 0x10 to 0x40; read it as (value &gt;&gt; 4) &amp; 7.
        /// </summary>
        ApprovalAgency0 = 0x00000010,   ///< Approval definition, low order bit
        ApprovalAgency1 = 0x00000020,
        ApprovalAgency2 = 0x00000040,

        /// <summary>
        /// Not yet assigned; the name numbers continue from the first word, so bit 7 is Future39.
        /// </summary>
        Future39 = 0x00000080,
        Future40 = 0x00000100,
        Future41 = 0x00000200,
        Future42 = 0x00000400,
        Future43 = 0x00000800,
        Future44 = 0x00001000,
        Future45 = 0x00002000,
        Future46 = 0x00004000,
        Future47 = 0x00008000,
        Future48 = 0x00010000,
        Future49 = 0x00020000,
        Future50 = 0x00040000,
        Future51 = 0x00080000,
        Future52 = 0x00100000,
        Future53 = 0x00200000,
        Future54 = 0x00400000,
        Future55 = 0x00800000,
        Future56 = 0x01000000,
        Future57 = 0x02000000,
        Future58 = 0x04000000,
        Future59 = 0x08000000,
        Future60 = 0x10000000,
        Future61 = 0x20000000,
        Future62 = 0x40000000,
        Future63 = 0x80000000,
    }
}
