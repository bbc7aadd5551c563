using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Result of an operation: an error code, a message and an optional payload. T needs a
    /// parameterless constructor, so a payload type without one cannot be used here.
    /// </summary>
    public struct MethodResponse<T> where T: new()
    {
        private string _errorMessage;
        private AudCalErrorCode _errorCode;
        private T _data;

        public string ErrorMessage { get { return _errorMessage; } [MethodImpl(MethodImplOptions.NoInlining)] private set { } }

        /// <summary>
        /// Returns true if Error Code is AudCalErrorCode.NoError
        /// </summary>
        public bool IsSuccess => _errorCode == AudCalErrorCode.NoError;

        public AudCalErrorCode ErrorCode { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public T Data { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        /// <summary>
        /// Chaining to this() sets every field to its default before the body runs, which a struct
        /// constructor needs before it can assign fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MethodResponse(AudCalErrorCode errorCode, string errorMessage) : this()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MethodResponse(AudCalErrorCode errorCode, string errorMessage, T data) : this()
        {
        }

        /// <summary>
        /// Adds text to the existing message and leaves the error code as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendErrorMessage(string message)
        {
        }
    }
}
