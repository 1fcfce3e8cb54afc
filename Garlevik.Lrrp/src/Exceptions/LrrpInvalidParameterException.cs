using System;

namespace Garlevik.Lrrp.Exceptions
{
    /// <summary>
    /// Thrown when a value given to the library is out of its range, e.g. a bit index above 7.
    /// </summary>
    public class LrrpInvalidParameterException : Exception
    {
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public LrrpInvalidParameterException()
            : base("Lrrp Error: Invalid parameter.")
        {
        }
    }
}
