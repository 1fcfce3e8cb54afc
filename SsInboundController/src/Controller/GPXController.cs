/*
 * Exports sample marks as a GPX document with one waypoint per mark and returns the file's name.
 * The name is the given path prefix plus a timestamp. GenerateGPX drops marks at 0,0 and writes
 * each remaining one with its coordinates, elevation, an RSSI name, a text description, and a
 * symbol URL. GetWayPointIcon picks that URL from the RSSI ranges and colors in Options. The
 * writer is kept in a field so the catch block can close it before rethrowing.
 */
using System;
using System.Collections.Generic;
using SsInboundController.Model;
using System.Xml;
using System.Text;
using System.Linq;

namespace SsInboundController.Controller
{
    public class GPXController
    {
        private static GPXController _instance;
        private XmlTextWriter _gpxWriter;

        public static GPXController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GPXController();
                }
                return _instance;
            }
        }
        public String GenerateGPX(String fullPath, IList<SampleMark> marks)
        {
            String fileName = null;
            try
            {
                // A mark is dropped only when both coordinates are exactly zero: (0, 12.5) is
                // kept, (0, 0) is not. Dropped marks do not appear in the file at all.
                IList<SampleMark> filteredSamples = marks.Where(sample => !(sample.Latitude == 0 && sample.Longitude == 0)).ToList();

                    // As in the CSV export, fullPath is joined with no separator, and the 14-digit
                    // time part ends in seconds.
                    fileName = fullPath + DateTime.Now.ToString("yyyyMMddHHmmss") + ".gpx";

                    if (!string.IsNullOrEmpty(fileName))
                    {

                        // The writer gets the trimmed name, but the method returns the untrimmed
                        // one.
                        this._gpxWriter = new XmlTextWriter(fileName.Trim(), Encoding.UTF8);
                        this._gpxWriter.WriteStartDocument();

                        this._gpxWriter.WriteStartElement("gpx");
                this._gpxWriter.WriteAttributeString("version", "1.1");
                        this._gpxWriter.WriteAttributeString("creator", "GARLEVIK Site Survey - Pritatro");
                    foreach (SampleMark sampleMark in filteredSamples)
                        {
                            
                            this._gpxWriter.WriteStartElement("wpt");
                            this._gpxWriter.WriteAttributeString("lon", Util.DoubleToStr(sampleMark.Longitude, 10));
                            this._gpxWriter.WriteAttributeString("lat", Util.DoubleToStr(sampleMark.Latitude, 10));
                            this._gpxWriter.WriteElementString("ele", Util.DoubleToStr(sampleMark.Altitude, 3));
                            // The waypoint name is the RSSI with a dBm suffix, so points are
                            // labelled by signal strength.
                            this._gpxWriter.WriteElementString("name", Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm");
                            this._gpxWriter.WriteStartElement("desc");
                            // The <br /> markup is written as text, so XmlTextWriter escapes it as
                            // &lt;br /&gt; in the file.
                            this._gpxWriter.WriteString("Radio ID: " + sampleMark.Id.ToString() + "<br />");
                            // As in the CSV export, only Triggered prints TRIGG; Site, RSSI and
                            // any other type print IMMED.
                            if (sampleMark.Sampletype == SampleType.Triggered)
                            {
                                this._gpxWriter.WriteString("Type: TRIGG<br />");
                            }
                            else
                            {
                                this._gpxWriter.WriteString("Type: IMMED<br />");
                            }
                            this._gpxWriter.WriteString("RSSI: " + Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm<br />");
                            String latitude = Util.DegreeToDegreeMinSec(sampleMark.Latitude, true, (Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL));
                            this._gpxWriter.WriteString("Latitude: " + latitude + "<br />");
                            String longitude = Util.DegreeToDegreeMinSec(sampleMark.Longitude, false, (Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL));
                            this._gpxWriter.WriteString("Longitude: " + longitude + "<br />");
                            double alt = sampleMark.Altitude;
                            // Any system other than ENGLISH gives "m" here, whereas the CSV header
                            // gives "ft" for anything other than METRIC.
                            String altStr = (Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH) ? "ft" : "m";
                            this._gpxWriter.WriteString(String.Format("Altitude: {0} {1}", Util.DoubleToStr(alt, 2), altStr) + "<br />");
                            this._gpxWriter.WriteString(String.Format("GPS Confidence Level: {0} %", sampleMark.LevelOfConfidence) + "<br />");
                            this._gpxWriter.WriteEndElement();                            
                            // sym holds a URL, not a symbol name; see GetWayPointIcon.
                            this._gpxWriter.WriteElementString("sym", GetWayPointIcon(sampleMark));
                            this._gpxWriter.WriteEndElement();
                        }
                        
                        this._gpxWriter.Flush();
                        this._gpxWriter.Close();
                    }
                    else
                    {
                        throw new ArgumentNullException();
                    }
                
            }
            catch (Exception exC)
            {
                // The writer is closed on a failure too, so the partial file is not left open.
                if (this._gpxWriter != null)
                {
                    this._gpxWriter.Close();
                }
                throw exC;
            }
            return fileName;
        }

        /// <summary>
        /// Site marks get a fixed icon and color. Otherwise the RSSI is compared with the negated
        /// range options, and the first match wins: with Range0 = 90, an RSSI of -95 is below -90
        /// and takes Range0's color. Ranges 1 to 3 include their begin and exclude their end. A
        /// value in none of them, including any gap between ranges, gets Range4's color.
        /// </summary>
        private String GetWayPointIcon(SampleMark sampleMark) {
            // The {0} slot takes a color. The Site URL below has no slot and is returned
            // unformatted.
            String url = "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|glyphish_target|24|{0}";

            if (sampleMark.Sampletype == SampleType.Site) {
                url = "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|camping|24|FF0000|a00";
            }
            else if (sampleMark.Rssi < -Options.Instance.Range0)
            {
                // Remove(0,2) drops the first two characters of the color string, e.g. "FF00A0FF"
                // becomes "00A0FF".
                url = String.Format(url, Options.Instance.Range0ColorARGB.Remove(0,2));
            }
            else if((sampleMark.Rssi >= -Options.Instance.Range1Begin) && (sampleMark.Rssi < -Options.Instance.Range1End)) {
                url = String.Format(url, Options.Instance.Range1ColorARGB.Remove(0, 2));
            }
            else if ((sampleMark.Rssi >= -Options.Instance.Range2Begin) && (sampleMark.Rssi < -Options.Instance.Range2End))
            {
                url = String.Format(url, Options.Instance.Range2ColorARGB.Remove(0, 2));
            }
            else if ((sampleMark.Rssi >= -Options.Instance.Range3Begin) && (sampleMark.Rssi < -Options.Instance.Range3End)) 
            {
                url = String.Format(url, Options.Instance.Range3ColorARGB.Remove(0, 2));
            }
            else {
                url = String.Format(url, Options.Instance.Range4ColorARGB.Remove(0, 2));
            }

            return url;
        }

    }
}
