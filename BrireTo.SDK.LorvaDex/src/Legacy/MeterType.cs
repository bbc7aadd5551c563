namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Meter model families. Callers compare values (the higher value wins for a shared serial
    /// number), so the generic entries come first and Unknown is 0.
    /// </summary>
    public enum MeterType
    {
        Unknown = 0,
        eNoMeter = 1,
        Invalid = 2,
        Legacy = 3,
        SPYDER = 4,
        LTC = 5,
        LE = 6,
        BLUE = 7,
        RED = 8,
        MICROLOG = 9,
        STANDARD_CDR = 10,
        BASIC_CDR = 11,
        AWARE = 12,
        MPDR = 13,
        GPDR = 14,
        DMCD = 15,
        DIGITAL_CMS = 16,
        MDR = 17,
        GLOBALLOG = 18,
        GLOBALPEAK = 19,
        RECORDER = 20,
        FLOAT = 21,
        BIG = 22,
        SoundPro = 23,
        SoundExpert = 24,
        Binary = 25,
        Modbus = 26,
        LDApp = 27,
        M130 = 28,
        Mx130 = 29,
        M250 = 30,
        Spartan = 31,
        Spartan3 = 32,
        Mx21 = 33,
        M280 = 34,
        M281 = 35,
        MxX = 36,
        AltAirX = 37,
        AltAirT = 38
    }
}
