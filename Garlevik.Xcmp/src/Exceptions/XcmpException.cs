using System;
using Garlevik.Xnl;

namespace Garlevik.Xcmp.Exceptions
{
    /// <summary>
    /// Carries a numeric error code, normally an XcmpError value cast to int.
    /// </summary>
    public class XcmpException : System.Exception
    {
        int _errorCode = 0;
        public XcmpException(string message, int errorCode)
            : base(message)
        {
            _errorCode = errorCode;
        }
        public XcmpException(string message, int errorCode, System.Exception innerException)
            : base(message, innerException)
        {
            _errorCode = errorCode;
        }
        public int ErrorCode
        {
            get { return _errorCode; }
            // Settable, so a handler can replace the code after the exception is built.
            set { _errorCode = value; }
        }
    }

    /// <summary>
    /// Always carries XcmpError.UnknownError.
    /// </summary>
    public class UnknownErrorException : XcmpException
    {
        /// <summary>
        /// The message may be null. The base Exception then uses its default text.
        /// </summary>
        public UnknownErrorException()
            : base(null, (int)XcmpError.UnknownError)
        {
            
        }
        public UnknownErrorException(string message)
            : base(message, (int)XcmpError.UnknownError)
        {
            
        }
        public UnknownErrorException(System.Exception innerException)
            : base(null, (int)XcmpError.UnknownError, innerException)
        {
            
        }
    }

    /// <summary>
    /// Thrown with XcmpError.AlreadyConnected.
    /// </summary>
    public class XcmpRadioAlreadyConnectedException : XcmpException
    {
        public XcmpRadioAlreadyConnectedException()
            : base(null, (int)XcmpError.AlreadyConnected)
        {
            
        }
        public XcmpRadioAlreadyConnectedException(string message)
            : base(message, (int)XcmpError.AlreadyConnected)
        {
            
        }
    }

    /// <summary>
    /// Thrown with XcmpError.InvalidParameter.
    /// </summary>
    public class XcmpInvalidParameterException : XcmpException
    {
        public XcmpInvalidParameterException()
            : base(null, (int) XcmpError.InvalidParameter)
        {
        }

        public XcmpInvalidParameterException(string message)
            : base(message, (int) XcmpError.InvalidParameter)
        {
        }
    }
}
