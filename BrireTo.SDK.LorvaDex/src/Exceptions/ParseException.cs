/*
 * An exception that can only be built with a message, which passes unchanged to Exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Exceptions
{
    public class ParseException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParseException(string message) : base(message)
        {
        }
    }
}
