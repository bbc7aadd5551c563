/*
 * Forms the base of the response chain that RawResponse and JsonResponse extend. It holds a
 * Success flag, an LDError and an error message, and it sets up the dispose pattern: a public
 * Dispose and a protected virtual Dispose(bool) that subclasses override. Its constructor is
 * protected, so only subclasses can be created.
 */
using System;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;

using System.Text.RegularExpressions;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class QueryResponse : IQueryResponse, IDisposable
    {
        /// <summary>
        /// These three Regex instances are shared by every response. Because they are static
        /// readonly, they can be assigned only in a field initializer or in the static constructor
        /// below.
        /// </summary>
        public static readonly Regex DeletableTokens;
        public static readonly Regex WhitespacePadding;
        public static readonly Regex InvalidTokens;

        private bool _success;
        private LDError _error;
        private string _errorMsg;

        public bool Success { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }
        public LDError Error { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }
        public string ErrorMsg { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected QueryResponse()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        private bool _isDisposed = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is read. An
        /// exception thrown here makes every later use of the type throw
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static QueryResponse()
        {
        }
    }
}
