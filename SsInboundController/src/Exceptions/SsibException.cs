/*
 * Exception that carries a numeric error code beside its message; the code is set at construction
 * and stays writable.
 */
using System;

namespace SsInboundController.Exceptions
{
	public class SsibException : Exception
    {
        private int _errorCode;

        public SsibException(String message, int errorCode) : base(message)
        {
            this._errorCode = errorCode;
        }

        public int ErrorCode { get => _errorCode; set => _errorCode = value; }
    }
}
