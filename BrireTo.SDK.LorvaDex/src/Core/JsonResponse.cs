/*
 * Adds a Newtonsoft JToken, exposed as Json, to the byte-based RawResponse. It can be built empty
 * or from another IRawResponse, and it overrides the Dispose(bool) hook that RawResponse and
 * QueryResponse chain through.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class JsonResponse : RawResponse, IJsonResponse
    {
        private JToken _json;
        public JToken Json { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsonResponse()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsonResponse(IRawResponse raw)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        private bool _isDisposed;
    }
}
