namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Polarization voltage of the microphone a meter measured with.
    /// </summary>
    public enum ResponsePolarization_t : byte
    {
        ResponsePolarization_None = 0,
        ResponsePolarization_0V = 1,
        ResponsePolarization_200V = 2
    }
}
