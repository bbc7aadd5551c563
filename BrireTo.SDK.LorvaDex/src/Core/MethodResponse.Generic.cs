/*
 * Carries the outcome of an SDK call as a struct: an AudCalErrorCode, a message and a payload of
 * type T. IsSuccess checks only the code, so a successful result can still carry a message. Each
 * copy of the struct is independent, so calling AppendErrorMessage on a copy leaves the original's
 * message unchanged.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public struct MethodResponse<T> where T: new()
    {
        private string _errorMessage;
        private AudCalErrorCode _errorCode;
        private T _data;

        public string ErrorMessage { get { return _errorMessage; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _errorMessage = value; } }

        /// <summary>
        /// Returns true if Error Code is AudCalErrorCode.NoError
        /// </summary>
        public bool IsSuccess => _errorCode == AudCalErrorCode.NoError;

        public AudCalErrorCode ErrorCode { get { return _errorCode; } [MethodImpl(MethodImplOptions.NoInlining)]set { _errorCode = value; } }

        public T Data { get { return _data; } [MethodImpl(MethodImplOptions.NoInlining)]set { _data = value; } }

        /// <summary>
        /// The call to this() zeroes every field first, so _data starts as default(T), which is
        /// null for reference types; the new() constraint does not construct it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MethodResponse(AudCalErrorCode errorCode, string errorMessage) : this()
        {
            _errorCode = errorCode;
            _errorMessage = errorMessage;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MethodResponse(AudCalErrorCode errorCode, string errorMessage, T data) : this(errorCode, errorMessage)
        {
            _data = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendErrorMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                // With _errorMessage "Failed" and message "timeout" the result is "Failed
                // timeout". If _errorMessage is null the result is " timeout" with a leading
                // space, because C# concatenation treats null as empty.
                _errorMessage += " " + message;
            }
        }
    }
}
