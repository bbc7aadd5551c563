namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Model index advertised by a meter over Bluetooth LE.
    /// </summary>
    public enum SpartanMeterType
    {
    }
}
