namespace Garlevik.Lrrp
{
    /// <summary>
    /// Constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// UDP port of the LRRP service on a radio; requests are sent there.
        /// </summary>
        public const int LrrpPort = 4001;

        /// <summary>
        /// Error codes raised on OnError. The parser's own codes (MbXmlParserException) come
        /// through unchanged.
        /// </summary>
        public enum ErrorType
        {
            UnknownError = -400,
            NoUnitLocation = -487,
            SocketSendDataError = -489,
            NotConnected = -494
        }
    }
}
