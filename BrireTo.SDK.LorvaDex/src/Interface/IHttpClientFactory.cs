namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Marks the platform's factory of configured HTTP clients (one per platform).
    /// </summary>
    public interface IHttpClientFactory
    {
    }
}
