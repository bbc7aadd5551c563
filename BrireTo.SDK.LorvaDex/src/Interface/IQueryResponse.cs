using System;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Outcome of one query sent to a meter: whether it succeeded and, if not, the error and its
    /// message.
    /// </summary>
    public interface IQueryResponse : IDisposable
    {
        bool Success { get; set; }

        LDError Error { get; set; }

        string ErrorMsg { get; set; }
    }
}
