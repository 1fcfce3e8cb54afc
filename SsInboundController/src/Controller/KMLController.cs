/*
 * Writes a KML document to a new file named from the given path prefix plus a timestamp, with one
 * placemark for each sample that has a non-zero coordinate. GenerateKML opens the writer held in
 * _xmlWriter and calls the private methods in a fixed order: style maps, then styles, then one
 * folder per RSSI interval with its placemarks. Those methods all write into that shared writer,
 * so they work only while GenerateKML has it open. Interval bounds, icon colours, coordinate
 * format and the unit label are read from Options.Instance at write time. Styles and maps are
 * linked by ids built from one name: each msn_ map points to an sn_ and an sh_ style, and each
 * placemark points to an msn_ map.
 */
using SsInboundController.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace SsInboundController.Controller
{
    /// <summary>
    /// Classe para geração do arquivo KML.
    /// </summary>
    public class KMLController
    {
        /// <summary>
        /// Variavel de instancia estática para instanciar KMLController uma unica vez
        /// </summary>
        private static KMLController _instance;

        /// <summary>
        /// Instancia a classe KMLController, se já existir uma instancia ela retorna a instancia já existente.
        /// </summary>
        public static KMLController Instance
        {
            get
            {
                // Created on first read; later reads return the same object, so every caller
                // shares one _xmlWriter field.
                if (_instance == null)
                {
                    _instance = new KMLController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Objeto para escrever o kml
        /// </summary>
        private XmlTextWriter _xmlWriter;

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public KMLController()
        {
        }

        /// <summary>
        /// Gera o arquivo kml par uma lista de marcações.
        /// </summary>
        /// <param name="fullPath">Endereço do arquivo.</param>
        /// <param name="marks">Lista de marcações.</param>
        /// <returns>Nome do arquivo salvo.</returns>
        public string GenerateKML(string fullPath, IList<SampleMark> marks)
        {
            // Stays null until the name is built; the method either returns the name or throws.
            string fileName = null;
            try
            {
                // Samples whose latitude and longitude are both exactly 0 are dropped, while a
                // sample with only one of them at 0 is kept. A null list makes Where throw, and
                // the catch below rethrows it.
                var marksToKML = marks.Where(sample => sample.Latitude != 0 || sample.Longitude != 0).ToList();

                // currentTime is read once, for the document name; the file name below reads the
                // clock again, so the two timestamps can differ by a second.
                DateTime currentTime = DateTime.Now;
                // fullPath is joined as is, so it must end with a directory separator. Example:
                // out/ gives out/ followed by 14 digits and .kml, and two calls within the same
                // second produce the same name.
                fileName = fullPath + DateTime.Now.ToString("yyyyMMddHHmmss") + ".kml";
                if (!string.IsNullOrEmpty(fileName))
                {
                    _xmlWriter = new XmlTextWriter(fileName.Trim(), Encoding.UTF8);

                    _xmlWriter.WriteStartDocument();

                    // The root element carries the default KML namespace plus the gx and kml
                    // prefixes.
                    _xmlWriter.WriteStartElement("kml");
                    _xmlWriter.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");
                    // Declares the gx prefix that the gx:altitudeMode element in each LookAt uses.
                    _xmlWriter.WriteAttributeString("xmlns", "gx", null, "http://www.google.com/kml/ext/2.2");
                    _xmlWriter.WriteAttributeString("xmlns", "kml", null, "http://www.opengis.net/kml/2.2");

                    _xmlWriter.WriteStartElement("Document");

                    _xmlWriter.WriteElementString("name", "Site Survey: " + currentTime.ToString("yyyyMMddHHmmss"));
                    _xmlWriter.WriteElementString("open", "1");

                    // The map names must match the names DefineStyleIcons gives its styles and the
                    // names GetStyleUrl can return; a name missing from any of the three leaves
                    // placemarks pointing at an undefined style.
                    InsertStyleMap("triangle");
                    InsertStyleMap("target0");
                    InsertStyleMap("target1");
                    InsertStyleMap("target2");
                    InsertStyleMap("target3");
                    InsertStyleMap("target4");

                    DefineStyleIcons();

                    // Folders are written after all the style definitions, so every styleUrl in a
                    // placemark refers to an id that is already in the document.
                    PutMarksInFoldersByRSSI(marksToKML);

                    // Flush and then Close push the buffered XML to the file and release it before
                    // the name is returned.
                    _xmlWriter.Flush();
                    _xmlWriter.Close();
                }
                else
                {
                    throw new ArgumentNullException();
                }
            }
            catch (Exception ex)
            {
                // The writer is closed on a failure too, so the partial file is not left open.
                if (_xmlWriter != null)
                {
                    _xmlWriter.Close();
                }
                throw ex;
            }
            // Returns the full path, including the prefix, without the Trim applied when the file
            // was opened.
            return fileName;
        }

        /// <summary>
        /// Define as cores (styles) dos pinos baseados nos valores escolhidos.
        /// </summary>
        private void DefineStyleIcons()
        {
            // {0} receives a six-character colour taken from each range's ARGB option.
            var iconUrlFormat =
                "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|glyphish_target|24|{0}";

            // The site icon has a fixed colour that does not depend on Options.
            InsertStyle("triangle",
                "https://chart.googleapis.com/chart?chst=d_simple_text_icon_left&chld=|14|000|camping|24|FF0000|a00");

            // Remove(0, 2) drops the first two characters of the option string, so an ARGB value
            // such as FF00C000 yields 00C000 for the icon URL.
            InsertStyle("target0",
                string.Format(iconUrlFormat, Options.Instance.Range0ColorARGB.Remove(0, 2)));
            InsertStyle("target1",
                string.Format(iconUrlFormat, Options.Instance.Range1ColorARGB.Remove(0, 2)));
            InsertStyle("target2",
                string.Format(iconUrlFormat, Options.Instance.Range2ColorARGB.Remove(0, 2)));
            InsertStyle("target3",
                string.Format(iconUrlFormat, Options.Instance.Range3ColorARGB.Remove(0, 2)));
            InsertStyle("target4",
                string.Format(iconUrlFormat, Options.Instance.Range4ColorARGB.Remove(0, 2)));
        }

        /// <summary>
        /// Coloca as marcações em paths baseados em RSSI
        /// </summary>
        private void PutMarksInFoldersByRSSI(IList<SampleMark> marks)
        {
            // A null list writes no folders; an empty list still writes all five folders, each one
            // empty.
            if (marks != null)
            {
                // Interval edges are negated option values, so the options hold positive
                // magnitudes. Example: with Range0 = 90, Range1Begin = 90 and Range1End = 80, an
                // RSSI of -95 goes here and -85 goes to the next folder.
                var marksBelowRange0 =
                    marks.Where(mark => mark.Rssi < -Options.Instance.Range0).ToList();
                InsertPlaceMarks("Less Than -" + Options.Instance.Range0 + " (dBm)", marksBelowRange0);

                // The lower bound is inclusive and the upper one exclusive. Each folder filters
                // the full list on its own, so a mark that matches no interval appears in no
                // folder, and one that matches two appears in both.
                var marksInRange1 = marks.Where(mark => (mark.Rssi >= -Options.Instance.Range1Begin && mark.Rssi < -Options.Instance.Range1End)).ToList();
                InsertPlaceMarks("-" + Options.Instance.Range1Begin + " to -" + Options.Instance.Range1End +
                                 " (dBm)", marksInRange1);

                var marksInRange2 = marks.Where(mark => (mark.Rssi >= -Options.Instance.Range2Begin && mark.Rssi < -Options.Instance.Range2End)).ToList();
                InsertPlaceMarks("-" + Options.Instance.Range2Begin + " to -" + Options.Instance.Range2End +
                                 " (dBm)", marksInRange2);

                var marksInRange3 = marks.Where(mark => (mark.Rssi >= -Options.Instance.Range3Begin && mark.Rssi < -Options.Instance.Range3End)).ToList();
                InsertPlaceMarks("-" + Options.Instance.Range3Begin + " to -" + Options.Instance.Range3End +
                                 " (dBm)", marksInRange3);

                // The top folder has no upper limit: with Range4 = 50, both -50 and -40 land here.
                var marksAboveRange4 = marks.Where(mark => mark.Rssi >= -Options.Instance.Range4).ToList();
                InsertPlaceMarks("More Than -" + Options.Instance.Range4 + " (dBm)", marksAboveRange4);
            }
        }

        /// <summary>
        /// Insere um folder e as suas marcações no arquivo.
        /// </summary>
        /// <param name="folderName">Nome do folder</param>
        /// <param name="marks">Lista de marcações.</param>
        private void InsertPlaceMarks(string folderName, IList<SampleMark> marks)
        {
            // Each folder is written collapsed (open set to 0) and closes after its placemarks, so
            // InsertPlacemark must leave the writer at the same nesting depth it found it.
            _xmlWriter.WriteStartElement("Folder");
            _xmlWriter.WriteElementString("name", folderName);
            _xmlWriter.WriteElementString("open", "0");
            InsertPlacemark(marks);
            _xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Insere marcações no arquivo.
        /// </summary>
        /// <param name="marks">Lista de marcações.</param>
        private void InsertPlacemark(IList<SampleMark> marks)
        {
            foreach (var mark in marks)
            {
                _xmlWriter.WriteStartElement("Placemark");
                // Site marks are named Site and get the triangle icon, but they are still filed
                // into the RSSI folders like any other sample.
                _xmlWriter.WriteElementString("name", mark.Sampletype == SampleType.Site ? "Site" : Util.DoubleToStr(mark.Rssi, 2) + " dBm");
                // WriteString escapes the <br /> tags, so they are stored as entity text inside
                // the description element.
                _xmlWriter.WriteStartElement("description");
                _xmlWriter.WriteString("Radio ID: " + mark.Id + " <br />");
                // Every type other than Triggered, including Site, is described as IMMED.
                if (mark.Sampletype == SampleType.Triggered)
                {
                    _xmlWriter.WriteString("Type: TRIGG<br />");
                }
                else
                {
                    _xmlWriter.WriteString("Type: IMMED<br />");
                }
                // RSSI is shown with 5 decimals here, against 2 in the placemark name.
                _xmlWriter.WriteString("RSSI: " + Util.DoubleToStr(mark.Rssi, 5) + " dBm<br />");
                // The second argument is true for latitude and false for longitude; the third
                // passes whether the SIGNAL coordinate format is selected.
                var latitude = Util.DegreeToDegreeMinSec(mark.Latitude, true, Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                _xmlWriter.WriteString("Latitude: " + latitude + "<br />");

                var longitude = Util.DegreeToDegreeMinSec(mark.Longitude, false, Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                _xmlWriter.WriteString("Longitude: " + longitude + "<br />");

                var altitude = mark.Altitude;
                // Only the unit label follows the measurement system; the altitude value is
                // printed as stored.
                var measureUnit = Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH ? "ft" : "m";
                _xmlWriter.WriteString(string.Format("Altitude: {0} {1}", Util.DoubleToStr(altitude, 2), measureUnit) + "<br />");

                _xmlWriter.WriteString(string.Format("GPS Confidence Level: {0} %", mark.LevelOfConfidence) + "<br />");

                _xmlWriter.WriteEndElement();

                // Every camera value apart from the position is fixed; latitude and longitude are
                // written with 10 decimals.
                _xmlWriter.WriteStartElement("LookAt");
                _xmlWriter.WriteElementString("longitude", Util.DoubleToStr(mark.Longitude, 10));
                _xmlWriter.WriteElementString("latitude", Util.DoubleToStr(mark.Latitude, 10));
                _xmlWriter.WriteElementString("altitude", "0");
                _xmlWriter.WriteElementString("heading", "-1.025352148069965e-008");
                _xmlWriter.WriteElementString("tilt", "0");
                _xmlWriter.WriteElementString("range", "163.7486547580745");
                _xmlWriter.WriteElementString("altitudeMode", "clampToGround");
                _xmlWriter.WriteElementString("gx:altitudeMode", "clampToSeaFloor");
                _xmlWriter.WriteEndElement();
                // The msn_ prefix points this at the StyleMap rather than at a Style, so the icon
                // switches between its normal and highlight styles.
                _xmlWriter.WriteElementString("styleUrl", "#msn_" + GetStyleUrl(mark));
                _xmlWriter.WriteStartElement("Point");
                _xmlWriter.WriteElementString("altitudeMode", "clampToGround");
                // KML coordinates go in the order longitude, latitude, altitude; altitude keeps 3
                // decimals.
                _xmlWriter.WriteElementString("coordinates",
                    Util.DoubleToStr(mark.Longitude, 10) + "," + Util.DoubleToStr(mark.Latitude, 10) + "," + Util.DoubleToStr(mark.Altitude, 3));
                _xmlWriter.WriteEndElement();
                // Closes the Placemark opened at the top of the loop.
                _xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Retonam a URL de ícone em relação ao RSSI.
        /// </summary>
        /// <param name="sampleMark">Marcação</param>
        /// <returns>URL</returns>
        private string GetStyleUrl(SampleMark sampleMark)
        {
            // Checks run in order and the first match wins, so a Site always gets the triangle
            // whatever its RSSI. Any RSSI that matches none of the lower intervals, including
            // values in gaps between them, falls through to target4. Example: with Range3End = 60
            // and Range4 = 50, an RSSI of -55 is in no folder but gets the target4 icon.
            if (sampleMark.Sampletype == SampleType.Site) return "triangle";

            if (sampleMark.Rssi < -Options.Instance.Range0) return "target0";

            if (sampleMark.Rssi >= -Options.Instance.Range1Begin && sampleMark.Rssi < -Options.Instance.Range1End) return "target1";

            if (sampleMark.Rssi >= -Options.Instance.Range2Begin && sampleMark.Rssi < -Options.Instance.Range2End) return "target2";

            if (sampleMark.Rssi >= -Options.Instance.Range3Begin && sampleMark.Rssi < -Options.Instance.Range3End) return "target3";

            return "target4";
        }

        /// <summary>
        /// Escreve o style para cada URL escolhido na chamada.
        /// </summary>
        /// <param name="name">URL.</param>
        /// <param name="icon">Ícone correspondente.</param>
        private void InsertStyle(string name, string icon)
        {
            // Each name gets two Styles sharing one icon: sn_ at scale 1.1 and sh_ at scale 1.3,
            // which InsertStyleMap pairs with the normal and highlight keys.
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
        /// Configura o estilo da URL.
        /// </summary>
        /// <param name="id">URL</param>
        private void InsertStyleMap(string id)
        {
            // These ids must match the ones InsertStyle writes: key normal points to #sn_ and key
            // highlight points to #sh_.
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
