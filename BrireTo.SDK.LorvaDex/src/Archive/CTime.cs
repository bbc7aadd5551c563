/*
 * CTime wraps a single long, _time, behind a set-only Time property, and MfcArchive's Read(out
 * CTime) hands instances out.
 */
namespace BrireTo.SDK.LorvaDex.Archive
{
    public class CTime
    {
        private long _time;

        public long Time
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CTime()
        {
        }
    }
}
