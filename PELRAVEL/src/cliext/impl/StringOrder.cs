namespace cliext.impl
{
    /// <summary>
    /// Default ordering of the string containers.
    /// </summary>
    internal static class StringOrder
    {
        /// <summary>
        /// True when left sorts before right (ordinal comparison).
        /// </summary>
        internal static bool Less(string left, string right)
        {
            return string.CompareOrdinal(left, right) < 0;
        }
    }
}
