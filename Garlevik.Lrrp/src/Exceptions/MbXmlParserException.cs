using System;

namespace Garlevik.Lrrp.Exceptions
{
    /// <summary>
    /// Thrown by the MBXML parser. ErrorCode is the LRRP error code that the location controller
    /// raises on OnError, e.g. -487 (Constants.ErrorType.NoUnitLocation) for a report without a
    /// location.
    /// </summary>
    public class MbXmlParserException : Exception
    {
        private int _errorCode;

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="errorCode">LRRP error code.</param>
        public MbXmlParserException(int errorCode)
            : base("Lrrp Error: MBXML parser error " + errorCode + ".")
        {
            _errorCode = errorCode;
        }

        /// <summary>
        /// Gets the LRRP error code.
        /// </summary>
        public int ErrorCode
        {
            get { return _errorCode; }
        }
    }
}
