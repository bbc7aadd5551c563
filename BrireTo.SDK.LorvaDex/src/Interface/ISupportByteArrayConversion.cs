namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Marks a blittable struct that can be read from and written to a byte array as is.
    /// </summary>
    public interface ISupportByteArrayConversion
    {
    }
}
