namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// RT60 or RTA noise type.
    /// </summary>
    public enum Rt60NoiseType
    {
    }
}
