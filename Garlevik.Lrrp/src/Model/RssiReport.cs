namespace Garlevik.Lrrp.Model
{
    /// <summary>
    /// RSSI element of a location report.
    /// </summary>
    public class RssiReport
    {
        private double _dbmRssi;

        /// <summary>
        /// Constructor of the class. The levels are 16-bit values: the high octet holds whole
        /// dB and the low octet 1/256 dB. With referredType 1 the level counts down from -56 dBm,
        /// with 2 it is the value itself; any other type gives 0.
        /// </summary>
        public RssiReport(byte type, byte referredType, int outBoundLevel, byte attenuation, byte additionalAttenuation,
            byte[] outBoundData, ushort inboundLevel, ushort referredLong, int referredLat, ushort msLong, int msLat)
        {
            // The inbound level is read as the parser reads the outbound one, keeping the fraction
            // in thousandths, e.g. 0x1880 with type 1 gives -80.5.
            double level = (inboundLevel >> 8) + (((inboundLevel & 0xFF) * 1000 + 128) / 256) / 1000.0;
            if (referredType == 1)
            {
                _dbmRssi = -56 - level;
            }
            else if (referredType == 2)
            {
                _dbmRssi = level;
            }
        }

        /// <summary>
        /// Inbound RSSI in dBm, as the radio heard this side.
        /// </summary>
        public double DbmRssi
        {
            get { return _dbmRssi; }
        }
    }
}
