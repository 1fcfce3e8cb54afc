/*
 * Writes survey samples to a GPX waypoint file named after the current time. GenerateGPX drops
 * samples whose latitude and longitude are both zero, then opens an XmlTextWriter held in the
 * _gpxWriter field. For each remaining sample it writes one wpt element with the position, the
 * elevation, an RSSI name, a description shaped by Options.Instance settings and an icon address
 * from GetWayPointIcon. The icon depends on the sample type and on which configured RSSI band
 * holds the value. Write errors reach the caller after the writer is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SsOutboundController.Model;

namespace SsOutboundController.Controller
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

        /// <summary>
        /// Generate the GPX file used by Google Maps.
        /// http://msdn.microsoft.com/en-us/library/system.xml.xmltextwriter.aspx
        /// </summary>
        /// <param name="fullPath">The target to save this file</param>
        /// <param name="marks">A list of sample marks</param>
        /// <returns>The absolute path of where the file was saved</returns>
        public string GenerateGPX(string fullPath, IList<SampleMark> marks)
        {
            string fileName = null;
            try
            {
                // remove invalid lat/lon samples
                IList<SampleMark> validSamples = marks.Where((sample) =>
                                                      {
                                                          return sample.Latitude != 0 || sample.Longitude != 0;
                                                      }).ToList();
                // fullPath is used as a prefix, so it needs a trailing separator to name a
                // directory: the prefix out/ gives out/ followed by 14 time digits and .gpx. Two
                // exports in the same second with the same prefix get the same name.
                fileName = string.Concat(fullPath, DateTime.Now.ToString("yyyyMMddHHmmss"), ".gpx");

                if (!string.IsNullOrEmpty(fileName))
                {
                    // This constructor creates the file, or overwrites an existing file of the
                    // same name.
                    _gpxWriter = new XmlTextWriter(fileName.Trim(), Encoding.UTF8);

                    _gpxWriter.WriteStartDocument();

                    _gpxWriter.WriteStartElement("gpx");
                    _gpxWriter.WriteAttributeString("version", "1.1");
                    _gpxWriter.WriteAttributeString("creator", "GARLEVIK Site Survey - Pritatro");

                    // If filtering leaves nothing, the file still holds the gpx root with no
                    // waypoints.
                    foreach (var sampleMark in validSamples)
                    {
                        _gpxWriter.WriteStartElement("wpt");
                        _gpxWriter.WriteAttributeString("lon", Util.DoubleToStr(sampleMark.Longitude, 10));
                        _gpxWriter.WriteAttributeString("lat", Util.DoubleToStr(sampleMark.Latitude, 10));
                        _gpxWriter.WriteElementString("ele", Util.DoubleToStr(sampleMark.Altitude, 3));
                        _gpxWriter.WriteElementString("name", Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm");
                        _gpxWriter.WriteStartElement("desc");
                        if (sampleMark.Sampletype == SampleType.Site)
                        {
                            // WriteString escapes markup, so "<br />" is stored in the file as
                            // "&lt;br /&gt;" text.
                            _gpxWriter.WriteString("Site: " + Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm<br />");
                        }
                        else
                        {
                            _gpxWriter.WriteString("RSSI: " + Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm<br />");
                        }
                        // The second argument is true for the latitude call and false for the
                        // longitude call; the third is true only when the coordinate format option
                        // is SIGNAL.
                        string latitude = Util.DegreeToDegreeMinSec(sampleMark.Latitude, true,
                            Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                        _gpxWriter.WriteString("Latitude: " + latitude + "<br />");
                        string longitude = Util.DegreeToDegreeMinSec(sampleMark.Longitude, false, 
                            Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                        _gpxWriter.WriteString("Longitude: " + longitude + "<br />");
                        var altitude = sampleMark.Altitude;
                        // Only the unit label follows the measurement option; the altitude value
                        // is written as stored in the sample.
                        string strMeasure = Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH ? "ft" : "m";
                        _gpxWriter.WriteString(string.Format("Altitude: {0} {1}", Util.DoubleToStr(altitude, 2), strMeasure) + "<br />");
                        _gpxWriter.WriteString(string.Format("GPS Confidence Level: {0} %", sampleMark.LevelOfConfidence) + "<br />");
                        _gpxWriter.WriteEndElement();
                        _gpxWriter.WriteElementString("sym", GetWayPointIcon(sampleMark));
                        _gpxWriter.WriteEndElement();
                    }

                    // No WriteEndElement is issued for gpx; Close completes the still-open root
                    // before releasing the file.
                    _gpxWriter.Flush();
                    _gpxWriter.Close();
                }
                else
                {
                    throw new ArgumentNullException();
                } 
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // Releases the file when writing fails; closing a closed writer does nothing.
                if (_gpxWriter != null) { _gpxWriter.Close(); }
            }
            
            return fileName;
        }

        /// <summary>
        /// Site samples get a fixed icon address. Other samples get the template with {0} replaced
        /// by the colour of the first RSSI band whose test passes. Thresholds are stored as
        /// positive numbers and negated here. With Range0 at 90, a sample at -95 dBm takes the
        /// Range0 colour; with Range1Begin 90 and Range1End 80, one at -85 takes the Range1 colour.
        /// A sample that passes no test, such as one in a gap between bands, falls to the Range4
        /// colour.
        /// </summary>
        private string GetWayPointIcon(SampleMark sampleMark)
        {
            string markIcon = "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|glyphish_target|24|{0}";
            if (sampleMark.Sampletype == SampleType.Site)
            {
                markIcon = "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|camping|24|FF0000|a00";
            }
            else if (sampleMark.Rssi < -Options.Instance.Range0)
            {
                // Remove(0, 2) drops the first two characters of the ARGB string, so an
                // eight-digit hex colour leaves its last six digits in the address.
                markIcon = string.Format(markIcon, Options.Instance.Range0ColorARGB.Remove(0, 2));
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range1Begin && sampleMark.Rssi < -Options.Instance.Range1End)
            {
                markIcon = string.Format(markIcon, Options.Instance.Range1ColorARGB.Remove(0, 2));
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range2Begin && sampleMark.Rssi < -Options.Instance.Range2End)
            {
                markIcon = string.Format(markIcon, Options.Instance.Range2ColorARGB.Remove(0, 2));
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range3Begin && sampleMark.Rssi < -Options.Instance.Range3End)
            {
                markIcon = string.Format(markIcon, Options.Instance.Range3ColorARGB.Remove(0, 2));
            }
            else
            {
                markIcon = string.Format(markIcon, Options.Instance.Range4ColorARGB.Remove(0, 2));
            }
            return markIcon;
        }
    }
}
