/*
 * Implements the project's IHttpClientFactory and keeps the persistence manager it is given as its
 * options. The constructor stores the reference without checking it.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System.Net.Http;
    using System.Runtime.CompilerServices;

    public class HttpClientFactoryPC : IHttpClientFactory
    {
        private readonly IPersistenceManager _options;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpClientFactoryPC(IPersistenceManager options)
        {
            this._options = options;
        }
    }
}
