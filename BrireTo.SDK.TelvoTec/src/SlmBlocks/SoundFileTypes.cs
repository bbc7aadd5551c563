namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Kind of record a sound file holds, written into the sound file header.
    /// </summary>
    public enum SoundFileTypes : byte
    {
        SLM
    }
}
