/*
 * Exception type carrying only a message, passed unchanged to the base Exception.
 */
using System;

namespace SsInboundController
{
    public class InvalidObjectException : System.Exception
    {
        public InvalidObjectException(string msg)
            :base(msg)
        {
        }
    }
}
