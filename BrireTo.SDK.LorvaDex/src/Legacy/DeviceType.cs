namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Device kind reported by a meter or stored in a settings file; None is 0.
    /// </summary>
    public enum DeviceType
    {
        None = 0,
        Unknown = 1,
        Spartan = 2,
        Spartan430 = 3,
        M2 = 4,
        M241 = 5,
        M241A = 6,
        M260 = 7,
        M280 = 8,
        M28X = 9,
        M250 = 10,
        M250_2 = 11,
        M250_3 = 12,
        M130 = 13,
        Mx130 = 14
    }
}
