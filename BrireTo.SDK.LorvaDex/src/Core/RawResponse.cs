/*
 * Extends QueryResponse with a byte array payload, a HasData flag and an untyped ResponseContent,
 * and serves as the base of JsonResponse. It can be built empty, from bytes, or from another
 * IRawResponse.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class RawResponse : QueryResponse, IRawResponse
    {
        private byte[] _data;
        public byte[] Data { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// A get-only auto-property, so it can be assigned only inside this class's constructors.
        /// </summary>
        public bool HasData { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public object ResponseContent { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RawResponse()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RawResponse(byte[] data)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RawResponse(IRawResponse raw)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        private bool _isDisposed;
    }
}
