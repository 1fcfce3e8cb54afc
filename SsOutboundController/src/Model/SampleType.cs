namespace SsOutboundController.Model
{
    /// <summary>
    /// Kind of collected sample.
    /// </summary>
    public enum SampleType : byte
    {
        /// <summary>
        /// Used as the request state; any other state type is rejected with -196.
        /// </summary>
        Site = 0,
        RSSI = 1
    }
}
