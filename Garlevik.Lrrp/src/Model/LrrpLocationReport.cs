using System;

namespace Garlevik.Lrrp.Model
{
    /// <summary>
    /// The location, time and RSSI a location report carries.
    /// </summary>
    public abstract class LrrpLocationReport : LrrpReport
    {
        /// <summary>
        /// Latitude in degrees, negative to the south.
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude in degrees, negative to the west.
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Altitude in meters.
        /// </summary>
        public double Altitude { get; set; }

        /// <summary>
        /// Accuracy of the altitude in meters.
        /// </summary>
        public double AltitudeAccurancy { get; set; }

        /// <summary>
        /// Radius of the location circle in meters.
        /// </summary>
        public double Radius { get; set; }

        public int LevelOfConfidence { get; set; }

        public DateTime InfoTime { get; set; }

        /// <summary>
        /// True when the report holds a location or a GPS time.
        /// </summary>
        public bool GPSPresence { get; set; }

        public byte[] IPV4Address { get; set; }

        /// <summary>
        /// RSSI measured by the radio, or null when the report holds none.
        /// </summary>
        public RssiReport InboundRssi { get; set; }
    }
}
