using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Exceptions;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// A sound level meter record whose blocks cannot be read.
    /// </summary>
    public class SlmRecordException : LDException
    {
        public SlmRecordException(string message) : base(LDError.IoErrorFailedRead, message)
        {
        }
    }
}
