namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Remote (microphone input) type in the user preferences. From MIC_D on, the preference holds
    /// the microphone as the meter numbers it rather than as a capsule.
    /// </summary>
    public enum RemoteTypeEnum
    {
        NONE,
        MIC_A,
        MIC_B,
        MIC_C,
        MIC_D
    }
}
