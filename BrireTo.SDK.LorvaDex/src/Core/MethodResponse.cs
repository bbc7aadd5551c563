using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// This class is used to contain a error message from any of the IConnection methods as well
    /// as error codes.  The error codes are published in Appendix A of the AUDCAL document.  If there
    /// is no error in the method call, the ErrorMessage should be set to "No Error.  Success."
    /// This class *will* have predefined overloaded constructors that will set the ErrorMessage value
    /// to the good string, in most cases, I believe.
    /// </summary>
    ///
    ///MARKED FOR DEPRECATION SINCE WILL NOT BE HANDLING ERROR CODES ANYMORE
    //FOR WEB SERVICE.  CERTAINLY NOTE THAT IF THE CLIENT USES UTILITIES THAT ARE NOT
    //MICROSOFT IIS, THESE ERROR CODES WILL BE HANDLED.
    public struct MethodResponse
    {
        /// <summary>
        /// This is a struct, so AppendErrorMessage and the setters change only the copy they are
        /// called on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MethodResponse(AudCalErrorCode errorCode, string errorMessage)
        {
            this._errorCode = errorCode;
            this._errorMessage = errorMessage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendErrorMessage(string message)
        {
            // An empty or null message leaves the text as it is, but the code still becomes
            // MESSAGE.
            if (!string.IsNullOrEmpty(message))
            {
                // Each message is joined with one space; when the text starts null, the result
                // begins with that space.
                this._errorMessage += " " + message;
            }
            // Once this runs, IsSuccess is false, even if the response was a success before.
            this._errorCode = AudCalErrorCode.MESSAGE;
        }

        public string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._errorMessage = value; }
        }

        public AudCalErrorCode ErrorCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._errorCode = value; }
        }

        /// <summary>
        /// IsSuccess looks only at the error code; the message text plays no part.
        /// </summary>
        public bool IsSuccess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._errorCode == AudCalErrorCode.NONE; }
        }

        private string            _errorMessage;
        private AudCalErrorCode   _errorCode;
    }//END STRUCT MethodResponse
}
