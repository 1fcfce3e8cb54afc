/*
 * Writes survey samples to a KML document named after the current time, with the samples grouped
 * into folders by RSSI band. GenerateKML drops samples whose latitude and longitude are both zero
 * and opens an XmlTextWriter in the _xmlWriter field. It then calls the helpers in a fixed order:
 * six style maps, the six matching icon styles, then the folders with their placemarks. Every
 * helper writes through that shared field, so they only work while GenerateKML holds the writer
 * open, and each must close every element it starts to keep the nesting correct. Band limits,
 * colours, coordinate format and measurement unit all come from Options.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SsOutboundController.Model;

namespace SsOutboundController.Controller
{
    public class KMLController
    {
        private static KMLController _instance;
        private XmlTextWriter _xmlWriter;

        public static KMLController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new KMLController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Generate the KML file used by Google Maps.
        /// http://msdn.microsoft.com/en-us/library/system.xml.xmltextwriter.aspx
        /// </summary>
        /// <param name="fullPath">The target to save this file</param>
        /// <param name="marks">A list of sample marks</param>
        /// <returns>The absolute path of where the file was saved</returns>
        public string GenerateKML(string fullPath, IList<SampleMark> marks)
        {
            string fileName = null;
            try
            {
                // remove invalid lat/lon samples
                IList<SampleMark> validSamples = marks.Where((sample) =>
                                                      {
                                                          // Only a sample with both coordinates zero is
                                                          // removed; a point with either coordinate non-zero
                                                          // is kept.
                                                          return sample.Latitude != 0 || sample.Longitude != 0;
                                                      }).ToList();
                // The document name and the file name both read dt, so they carry the same time.
                DateTime dt = DateTime.Now;
                // fullPath is a prefix, not a directory: the name is the prefix, then the 14-digit
                // time, then .kml, so a folder path needs its trailing separator.
                fileName = string.Concat(fullPath, dt.ToString("yyyyMMddHHmmss"), ".kml");

                if (!string.IsNullOrEmpty(fileName))
                {
                    // Creates the file, or overwrites an existing one of the same name.
                    _xmlWriter = new XmlTextWriter(fileName.Trim(), Encoding.UTF8);

                    _xmlWriter.WriteStartDocument();

                    // Write root node
                    _xmlWriter.WriteStartElement("kml");
                    // The default namespace and the kml prefix share one address, and the gx
                    // prefix is declared on the root for the gx:altitudeMode element written in
                    // each placemark.
                    _xmlWriter.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");
                    _xmlWriter.WriteAttributeString("xmlns", "gx", null, "http://www.google.com/kml/ext/2.2");
                    _xmlWriter.WriteAttributeString("xmlns", "kml", null, "http://www.opengis.net/kml/2.2");

                    // Write Document node
                    _xmlWriter.WriteStartElement("Document");
                    _xmlWriter.WriteElementString("name", "Site Survey: " + dt.ToString("yyyyMMddHHmmss"));
                    // In KML, open set to 1 shows the document expanded in a viewer's list.
                    _xmlWriter.WriteElementString("open", "1");

                    // Each id here must match one given to InsertStyle in DefineStyleIcons and one
                    // returned by GetStyleUrl. Placemarks refer to #msn_ plus the id, and each map
                    // points at #sn_ and #sh_ plus the same id.
                    InsertStyleMap("triangle");
                    InsertStyleMap("target0");
                    InsertStyleMap("target1");
                    InsertStyleMap("target2");
                    InsertStyleMap("target3");
                    InsertStyleMap("target4");

                    // Writes the sn_ and sh_ styles that the maps above point to.
                    DefineStyleIcons();

                    // Folders are written inside the still-open Document element. No
                    // WriteEndElement follows, so Close completes Document and kml before
                    // releasing the file.
                    PutMarksInFoldersByRSSI(validSamples);

                    // end of document
                    _xmlWriter.Flush();
                    _xmlWriter.Close();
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
                if (_xmlWriter != null) { _xmlWriter.Close(); }
            }
            
            return fileName;
        }

        /// <summary>
        /// Writes a style pair for each of the six ids. The site triangle uses a fixed icon
        /// address, and target0 to target4 fill the {0} slot of BASE_ICON with the colour of the
        /// band with the same number. Each colour loses its first two characters, so an eight-digit
        /// ARGB string leaves six.
        /// </summary>
        private void DefineStyleIcons()
        {
            const string BASE_ICON = "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|glyphish_target|24|{0}";
            InsertStyle("triangle", "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|camping|24|FF0000|a00");
            InsertStyle("target0", string.Format(BASE_ICON, Options.Instance.Range0ColorARGB.Remove(0, 2)));
            InsertStyle("target1", string.Format(BASE_ICON, Options.Instance.Range1ColorARGB.Remove(0, 2)));
            InsertStyle("target2", string.Format(BASE_ICON, Options.Instance.Range2ColorARGB.Remove(0, 2)));
            InsertStyle("target3", string.Format(BASE_ICON, Options.Instance.Range3ColorARGB.Remove(0, 2)));
            InsertStyle("target4", string.Format(BASE_ICON, Options.Instance.Range4ColorARGB.Remove(0, 2)));
        }

        /// <summary>
        /// Create Folders representing the Color range, all samples are inserted in the proper folder
        /// according to their RSSI
        /// </summary>
        /// <param name="marks">A list of SampleMarks</param>
        private void PutMarksInFoldersByRSSI(IList<SampleMark> marks)
        {
            // A null list writes no folders. GenerateKML always passes a list, and when that list
            // is empty every folder is still written, empty.
            if(marks != null)
            {
                // site samples
                IList<SampleMark> marksWithSite = marks.Where(mark => mark.Sampletype == SampleType.Site).ToList();
                InsertPlaceMarks("Sites", marksWithSite);
                // less than -range0
                IList<SampleMark> marksLessThanRange0 = marks.Where(
                                                                            mark => mark.Rssi < -Options.Instance.Range0 
                                                                                    && mark.Sampletype == SampleType.RSSI).ToList();
                // With Range0 at 90, this folder is named Less Than -90 (dBm) and holds samples
                // below -90.
                InsertPlaceMarks("Less Than -" + Options.Instance.Range0 + " (dBm)", marksLessThanRange0);
                // -range1Begin <= dBm < -range1End
                IList<SampleMark> marksRange1 = marks.Where(
                                                                            mark => mark.Rssi >= -Options.Instance.Range1Begin
                                                                                    && mark.Rssi < -Options.Instance.Range1End
                                                                                    && mark.Sampletype == SampleType.RSSI).ToList();
                // With Range1Begin 90 and Range1End 80, the folder is named -90 to -80 (dBm) and
                // takes -90 up to, but not including, -80.
                InsertPlaceMarks("-" + Options.Instance.Range1Begin + " to -" + Options.Instance.Range1End + " (dBm)", marksRange1);
                // -range2Begin <= dBm < -range2End
                IList<SampleMark> marksRange2 = marks.Where(
                                                                            mark => mark.Rssi >= -Options.Instance.Range2Begin
                                                                                    && mark.Rssi < -Options.Instance.Range2End
                                                                                    && mark.Sampletype == SampleType.RSSI).ToList();
                InsertPlaceMarks("-" + Options.Instance.Range2Begin + " to -" + Options.Instance.Range2End + " (dBm)", marksRange2);
                // -range3Begin <= dBm < -range3End
                IList<SampleMark> marksRange3 = marks.Where(
                                                                            mark => mark.Rssi >= -Options.Instance.Range3Begin 
                                                                                    && mark.Rssi < -Options.Instance.Range3End 
                                                                                    && mark.Sampletype == SampleType.RSSI).ToList();
                InsertPlaceMarks("-" + Options.Instance.Range3Begin + " to -" + Options.Instance.Range3End + " (dBm)", marksRange3);
                // dBm >= -range4
                IList<SampleMark> marksRange4 = marks.Where(mark => mark.Rssi >= -Options.Instance.Range4
                                                                                    && mark.Sampletype == SampleType.RSSI).ToList();
                InsertPlaceMarks("More Than -" + Options.Instance.Range4 + " (dBm)", marksRange4);
            }
        }


        /// <summary>
        /// Add Placemarks to a folder created on the same method. The Folder is shown in the Google Map/Earth sidebar
        /// </summary>
        /// <param name="folderName">Name of the folder</param>
        /// <param name="marks">A list of the SampleMark filtered</param>
        private void InsertPlaceMarks(string folderName, IList<SampleMark> marks)
        {
            _xmlWriter.WriteStartElement("Folder");
            _xmlWriter.WriteElementString("name", folderName);
            // In KML, open set to 0 leaves the folder collapsed in the viewer's list.
            _xmlWriter.WriteElementString("open", "0");
            
            InsertPlacemark(marks);           
            
            // end of folder
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one Placemark per sample into the folder the caller has open. Each holds a name,
        /// a text description, a fixed LookAt view, a style reference and a ground-clamped point.
        /// </summary>
        private void InsertPlacemark(IList<SampleMark> marks)
        {
            foreach (var sampleMark in marks)
            {
                _xmlWriter.WriteStartElement("Placemark");
                // Site samples are named Site; other samples show their RSSI with 2 passed as the
                // digit argument, where the description passes 5.
                _xmlWriter.WriteElementString("name", sampleMark.Sampletype == SampleType.Site ? 
                                                                "Site" : Util.DoubleToStr(sampleMark.Rssi, 2) + " dBm");
                // WriteString escapes markup, so each "<br />" is stored as "&lt;br /&gt;" text
                // inside description.
                _xmlWriter.WriteStartElement("description");
                if (sampleMark.Sampletype == SampleType.Site)
                {
                    _xmlWriter.WriteString("Site: " + Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm<br />");
                }
                else
                {
                    _xmlWriter.WriteString("RSSI: " + Util.DoubleToStr(sampleMark.Rssi, 5) + " dBm<br />");
                }
                // The second argument is true for latitude and false for longitude; the third is
                // true only when the coordinate format option is SIGNAL.
                string latitude = Util.DegreeToDegreeMinSec(sampleMark.Latitude, true,
                    Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                _xmlWriter.WriteString("Latitude: " + latitude + "<br />");
                string longitude = Util.DegreeToDegreeMinSec(sampleMark.Longitude, false,
                    Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                _xmlWriter.WriteString("Longitude: " + longitude + "<br />");
                var altitude = sampleMark.Altitude;
                // Only the label follows the measurement option; the altitude value is written as
                // stored.
                var strMeasure = Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH ? "ft" : "m";

                _xmlWriter.WriteString(string.Format("Altitude: {0} {1}", Util.DoubleToStr(altitude, 2), strMeasure) + "<br />");
                _xmlWriter.WriteString(string.Format("GPS Confidence Level: {0} %", sampleMark.LevelOfConfidence) + "<br />");
                _xmlWriter.WriteEndElement();
                // Apart from longitude and latitude, every LookAt value is a constant and is the
                // same for every placemark.
                _xmlWriter.WriteStartElement("LookAt");
                _xmlWriter.WriteElementString("longitude", Util.DoubleToStr(sampleMark.Longitude, 10));
                _xmlWriter.WriteElementString("latitude", Util.DoubleToStr(sampleMark.Latitude, 10));
                _xmlWriter.WriteElementString("altitude", "0");
                _xmlWriter.WriteElementString("heading", "-1.025352148069965e-008");
                _xmlWriter.WriteElementString("tilt", "0");
                _xmlWriter.WriteElementString("range", "163.7486547580745");
                _xmlWriter.WriteElementString("altitudeMode", "clampToGround");
                _xmlWriter.WriteElementString("gx:altitudeMode", "clampToSeaFloor");
                _xmlWriter.WriteEndElement();
                // The reference points at the style map, so a viewer uses the sn_ style normally
                // and the larger sh_ style on highlight.
                _xmlWriter.WriteElementString("styleUrl", "#msn_" + GetStyleUrl(sampleMark));
                _xmlWriter.WriteStartElement("Point");
                _xmlWriter.WriteElementString("altitudeMode", "clampToGround");
                // KML coordinates are longitude, latitude and altitude joined by commas, so
                // longitude comes first here.
                _xmlWriter.WriteElementString("coordinates", Util.DoubleToStr(sampleMark.Longitude, 10) + "," + Util.DoubleToStr(sampleMark.Latitude, 10) + "," + Util.DoubleToStr(sampleMark.Altitude, 3));
                _xmlWriter.WriteEndElement();
                // end of placemark
                _xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Uses the same tests, in the same order, as the folder filters. With Range2Begin 80 and
        /// Range2End 70, a sample at -75 dBm gets target2, and anything failing every earlier test
        /// gets target4. The result must be one of the six ids passed to InsertStyleMap.
        /// </summary>
        private string GetStyleUrl(SampleMark sampleMark)
        {
            if (sampleMark.Sampletype == SampleType.Site)
            {
                return "triangle";
            }
            else if (sampleMark.Rssi < -Options.Instance.Range0)
            {
                return "target0";
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range1Begin && sampleMark.Rssi < -Options.Instance.Range1End)
            {
                return "target1";
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range2Begin && sampleMark.Rssi < -Options.Instance.Range2End)
            {
                return "target2";
            }
            else if (sampleMark.Rssi >= -Options.Instance.Range3Begin && sampleMark.Rssi < -Options.Instance.Range3End)
            {
                return "target3";
            }
            else
            {
                return "target4";
            }
        }

        /// <summary>
        /// Writes two Style elements for one id, sn_ at scale 1.1 and sh_ at scale 1.3, both with
        /// the same icon address; these ids are the targets that InsertStyleMap references.
        /// </summary>
        private void InsertStyle(string name, string icon)
        {
            _xmlWriter.WriteStartElement("Style");
            _xmlWriter.WriteAttributeString("id", "sn_" + name);
            _xmlWriter.WriteStartElement("IconStyle");
            _xmlWriter.WriteElementString("scale", "1.1");
            _xmlWriter.WriteStartElement("Icon");
            _xmlWriter.WriteElementString("href", icon);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteStartElement("Style");
            _xmlWriter.WriteAttributeString("id", "sh_" + name);
            _xmlWriter.WriteStartElement("IconStyle");
            _xmlWriter.WriteElementString("scale", "1.3");
            _xmlWriter.WriteStartElement("Icon");
            _xmlWriter.WriteElementString("href", icon);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the StyleMap msn_ plus id, which pairs the normal key with #sn_ plus id and the
        /// highlight key with #sh_ plus id.
        /// </summary>
        private void InsertStyleMap(string id)
        {
            _xmlWriter.WriteStartElement("StyleMap");
            _xmlWriter.WriteAttributeString("id", "msn_" + id);
            _xmlWriter.WriteStartElement("Pair");
            _xmlWriter.WriteElementString("key", "normal");
            _xmlWriter.WriteElementString("styleUrl", "#sn_" + id);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteStartElement("Pair");
            _xmlWriter.WriteElementString("key", "highlight");
            _xmlWriter.WriteElementString("styleUrl", "#sh_" + id);
            _xmlWriter.WriteEndElement();
            _xmlWriter.WriteEndElement();
        }
    }
}
