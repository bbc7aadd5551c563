namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A query response that carries the bytes the meter returned.
    /// </summary>
    public interface IRawResponse : IQueryResponse
    {
        byte[] Data { get; set; }

        /// <summary>
        /// True when the response holds a payload.
        /// </summary>
        bool HasData { get; }

        /// <summary>
        /// The reply as the connection returned it: text for a raw result.
        /// </summary>
        object ResponseContent { get; set; }
    }
}
