/*
 * Holds one survey sample: radio Id, sample type, RSSI, position, altitude, GPS confidence, and a
 * timestamp kept as text. DBAdapter stores and rebuilds these marks, and the CSV and GPX exports
 * read them. ToString renders a mark as one comma-separated line ending in CRLF.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SsInboundController.Model {
    [Serializable]
    public class SampleMark {
        public SampleMark() {
        }
        /// <summary>
        /// Leaves position, altitude and confidence at 0, so a mark made this way sits at 0,0 and
        /// is left out of the GPX export. Timestamp is set to empty rather than null, and GetMarks
        /// cannot parse it as a date.
        /// </summary>
        public SampleMark(SampleType type, uint id, double rssi) {
            this.Sampletype = type;
            this.Id = id;
            this.Rssi = rssi;
            this.Timestamp = string.Empty;
        }

        public SampleMark(SampleType type, uint id, double rssi, double latitude, double longitude, double altitude, int levelOfConfidence, String timestamp) {
            this.Sampletype = type;
            this.Id = id;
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
        public String Timestamp { get; set; }
        public uint Id { get; set; }
        /// <summary>
        /// The type names differ from the exports: here Site and RSSI keep their own names, and
        /// only types other than these and Triggered fall to IMMED.
        /// </summary>
        public override string ToString() {

            StringBuilder sb = new StringBuilder();
            String type = "";

            switch (this.Sampletype) {
                case SampleType.Site:
                    type = "Site";
                    break;
                case SampleType.RSSI:
                    type = "RSSI";
                    break;
                case SampleType.Triggered:
                    type = "TRIGG";
                    break;

                default:
                    type = "IMMED";
                    break;
            }
            sb.Append(type);
            sb.Append("," + this.Id);
            // Coordinates are formatted by Util.DoubleToStr with 10 and altitude with 2. Fields
            // are comma-separated, unlike the semicolon-separated CSV export.
            sb.Append("," + Util.DoubleToStr(this.Latitude, 10));
            sb.Append("," + Util.DoubleToStr(this.Longitude, 10));
            sb.Append("," + Util.DoubleToStr(this.Altitude, 2));
            sb.Append("," + this.LevelOfConfidence);
            // RSSI keeps its default double formatting, but with '.' whatever the thread culture,
            // like the fields above, which go through Util.DoubleToStr; a decimal comma would add
            // a field.
            sb.Append("," + this.Rssi.ToString(CultureInfo.InvariantCulture) + "\r\n");


            return sb.ToString();
        }
    }
}
