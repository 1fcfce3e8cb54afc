using System;

namespace Garlevik.Mnis.Exceptions
{
    /// <summary>
    /// Carries a numeric code alongside the message. The only code raised here is CONNECTION_ERROR
    /// (-1), from MnisController.Connect.
    /// </summary>
    public class MnisException : Exception
    {
        private int _errorCode;

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="errorCode"></param>
        public MnisException(String message, int errorCode)
            : base(message)
        {
            _errorCode = errorCode;
        }

        ///<summary>
        ///Gets or sets the service error code.
        ///</summary> 
        public int ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
    }
}
