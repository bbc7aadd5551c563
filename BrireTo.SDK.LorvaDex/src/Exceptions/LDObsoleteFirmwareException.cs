/*
 * A serializable exception with no state of its own, whose message, inner-exception and
 * serialization constructors forward straight to Exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrireTo.SDK.LorvaDex.Exceptions
{
    [Serializable]
    public class LDObsoleteFirmwareException : Exception
    {
        /// <summary>
        /// Leaves the message to the base Exception default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDObsoleteFirmwareException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDObsoleteFirmwareException(string message) : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDObsoleteFirmwareException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo, which, together with [Serializable], lets
        /// the type be restored after serialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected LDObsoleteFirmwareException(
          SerializationInfo info,
          StreamingContext context)
          : base(info, context)
        {
        }
    }
}
