/*
 * Mutable struct recording whether a process completed, its exit code, and its output and error
 * text. Because it is a value type, setting a property on a copy leaves the original unchanged.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public struct ProcessResult
    {
        bool    _completed;
        /// <summary>
        /// Nullable, so a result can carry no exit code at all.
        /// </summary>
        int?    _exitCode;
        string  _output;
        string  _error;

        public bool Completed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._completed = value; }
        }

        public int? ExitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._exitCode = value; }
        }

        public string Output
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._output = value; }
        }

        public string Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._error = value; }
        }
    }//END STRUCT DEFINITION ProcessResult
}
