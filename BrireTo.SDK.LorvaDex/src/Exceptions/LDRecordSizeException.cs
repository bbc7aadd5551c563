/*
 * A serializable exception type with no extra fields, where each constructor passes its arguments
 * unchanged to Exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace BrireTo.SDK.LorvaDex.Exceptions
{
    [Serializable]
    public class LDRecordSizeException : Exception
    {
        /// <summary>
        /// Uses the base Exception default message because none is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDRecordSizeException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDRecordSizeException(string message) : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDRecordSizeException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Restores the message and other base state from SerializationInfo when the exception is
        /// deserialized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected LDRecordSizeException(
          SerializationInfo info,
          StreamingContext context)
          : base(info, context)
        {
        }
    }
}
