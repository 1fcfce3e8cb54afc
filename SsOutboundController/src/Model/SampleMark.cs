/*
 * Carries one survey sample: its kind, RSSI, position, altitude, confidence level and time stamp
 * text. It can render itself as a comma-separated line with fixed precision.
 */
using System;
using System.Linq;
using System.Text;

namespace SsOutboundController.Model
{
    [Serializable]
    public class SampleMark
    {
        /// <summary>
        /// Leaves Timestamp null and every number zero, whereas the two-argument constructor sets
        /// Timestamp to an empty string.
        /// </summary>
        public SampleMark()
        {

        }

        /// <summary>
        /// Position, altitude and confidence stay zero; only the kind and RSSI are set.
        /// </summary>
        public SampleMark(SampleType type, double rssi)
        {
            this.Sampletype = type;
            this.Rssi = rssi;
            this.Timestamp = string.Empty;
        }

        public SampleMark(SampleType type, double rssi, double latitude,
            double longitude, double altitude, int levelOfConfidence, string timestamp)
        {
            this.Sampletype = type;
            this.Rssi = rssi;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Altitude = altitude;
            this.LevelOfConfidence = levelOfConfidence;
            this.Timestamp = timestamp;
        }

        public SampleType Sampletype { get; set; }

        public double Rssi { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double Altitude { get; set; }

        public int LevelOfConfidence { get; set; }

        public string Timestamp { get; set; }

        public override string ToString()
        {
            StringBuilder sbResult = new StringBuilder();

            // Any type other than Site is written as RSSI. Unlike the CSV export, this line uses
            // commas, omits the time stamp and passes 10 to Util.DoubleToStr for coordinates and 2
            // for altitude. The invariant culture keeps a decimal point in RSSI, as in -87.5.
            sbResult.Append(this.Sampletype == SampleType.Site ? "Site" : "RSSI");
            sbResult.Append("," + Util.DoubleToStr(this.Latitude, 10));
            sbResult.Append("," + Util.DoubleToStr(this.Longitude, 10));
            sbResult.Append("," + Util.DoubleToStr(this.Altitude, 2));
            sbResult.Append("," + this.LevelOfConfidence);

            sbResult.Append("," + this.Rssi.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n");

            return sbResult.ToString();
        }
    }
}
