/*
 * Writes a list of sample marks to a new semicolon-separated file named from a given prefix plus a
 * local time stamp, and returns that path. A header row comes first, with the altitude unit label
 * taken from Options.Instance. Each mark then becomes one CRLF-terminated row, with coordinates
 * formatted by Util.DegreeToDegreeMinSec according to the configured coordinate format.
 */
using SsOutboundController.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SsOutboundController.Controller
{
    public class CSVController
    {
        #region Fields

        private static CSVController _instance;

        #endregion

        #region Properties

        public static CSVController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CSVController();
                }
                return _instance;
            }
        }

        #endregion

        public String GenerateCSV(String fullPath, IList<SampleMark> marks)
        {
            string filePath = null;
            try
            {
                // fullPath is a prefix, not a folder: the prefix "run_" gives "run_", then 14
                // digits of local time, then ".csv". Two calls within the same second produce the
                // same name, and the second file overwrites the first because the writer opens
                // with append set to false.
                filePath = fullPath + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

                if (!String.IsNullOrEmpty(filePath))
                {
                    // Encoding.UTF8 puts a byte order mark at the start of the file.
                    StreamWriter csvFileWriter = new StreamWriter(filePath, false, Encoding.UTF8);
                    StringBuilder labelline = new StringBuilder();

                    labelline.Append("Time");
                    labelline.Append(";Type");
                    labelline.Append(";Latitude");
                    labelline.Append(";Longitude");

                    // Only the header label follows the measurement system; the altitude values
                    // below are written as stored, with no conversion.
                    String altitudeUnit = Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.METRIC ? "m" : "ft";
                    labelline.Append(";" + String.Format("Alt. ({0})", altitudeUnit));

                    labelline.Append(";GPS Conf. Level (%)");
                    labelline.Append(";RSSI (dBm)\r\n");

                    // Rows already end in CRLF, so Write and not WriteLine, which would add an
                    // empty line.
                    csvFileWriter.Write(labelline.ToString());

                    foreach (SampleMark item in marks)
                    {
                        StringBuilder dataLinesString = new StringBuilder();

                        double altitude = item.Altitude;

                        String latitude = Util.DegreeToDegreeMinSec(item.Latitude, true, Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);
                        String longitude = Util.DegreeToDegreeMinSec(item.Longitude, false, Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL);

                        // Timestamp is copied verbatim, so a mark built with the two-argument
                        // constructor leaves the first column empty.
                        dataLinesString.Append(item.Timestamp);
                        dataLinesString.Append(";" + (item.Sampletype == SampleType.Site ? "Site" : "RSSI"));
                        dataLinesString.Append(";" + latitude);
                        dataLinesString.Append(";" + longitude);
                        // Doubles use the current culture, so a decimal comma can appear; the
                        // semicolon separator keeps such a value within one column.
                        dataLinesString.Append(";" + altitude);
                        dataLinesString.Append(";" + item.LevelOfConfidence);
                        // The cast truncates toward zero, so an RSSI of -87.6 is written as -87.
                        dataLinesString.Append(";" + (int)item.Rssi + "\r\n");

                        csvFileWriter.Write(dataLinesString.ToString());
                    }
                    csvFileWriter.Close();
                }
                else
                {
                    throw new ArgumentNullException();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return filePath;
        }
    }
}
