/*
 * An exception carrying an LDError code, built from the enum or a raw int, with a supplied or
 * derived message.
 */
using BrireTo.SDK.LorvaDex.Core;
using System;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Exceptions
{
    public class LDException : Exception
    {
        /// <summary>
        /// Written by the private setter.
        /// </summary>
        private LDError _error;
        public LDError Error { [MethodImpl(MethodImplOptions.NoInlining)] get { return _error; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _error = value; } }

        /// <summary>
        /// The message is the default text followed by the numeric code; error 7, for example,
        /// gives the default text plus " (7).".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDException(LDError error) : base(Strings.LDExceptionDefaultText + string.Format(" ({0}).", (int)error)) { Error = error; }
        /// <summary>
        /// The int is cast without a range check, so a number with no named LDError member is kept
        /// and shown as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDException(int errNum) : this((LDError)errNum) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDException(LDError error, string message) : base(message) { Error = error; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDException(int error, string message) : this((LDError)error, message) { }
    }
}
