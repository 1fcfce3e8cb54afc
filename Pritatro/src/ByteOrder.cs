namespace Pritatro
{
    /// <summary>
    /// Used by the Util.ExtractBytes function to determine the 
    /// correct endianness for Protocol.
    /// </summary>
    public enum ByteOrder
    {
        /// <summary>
        /// No byte reversal is done, so values use the host's order.
        /// </summary>
        Determine = 0x00,
        LittleEndian = 0x01,
        BigEndian = 0x02,
        /// <summary>
        /// The order the radio messages use on a little-endian host: bytes are reversed into
        /// network (big-endian) order.
        /// </summary>
        Little = BigEndian
    }
}
