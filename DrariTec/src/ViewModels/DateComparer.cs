using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Interface;

namespace DrariTec.ViewModels
{
    /// <summary>
    /// Orders records by when their measurement started, oldest first.
    /// </summary>
    public class DateComparer : IComparer<ILDRecord>
    {
        public int Compare(ILDRecord x, ILDRecord y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;
            return x.Time_Start.CompareTo(y.Time_Start);
        }
    }
}
