/*
 * Writes a list of sample marks to a new semicolon-separated file and returns the file's name. The
 * name is the given path prefix plus a timestamp. A single instance, created on first use of
 * Instance, runs GenerateCSV. That method writes a header row, with the altitude unit taken from
 * the measurement-system option, and then one row per mark, with coordinates formatted by the
 * latitude/longitude format option. Any exception goes back to the caller.
 */
using SsInboundController.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SsInboundController.Controller
{
    public class CSVController
    {
        private static CSVController _instance;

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

        public string GenerateCSV(string fullPath, IList<SampleMark> marks) {
            String fileName = null;
            try {
                // fullPath is joined with no separator, so it must already end in one or in a name
                // prefix. The time part has 14 digits, year through seconds, so two calls in the
                // same second target the same file, and the writer's append=false overwrites it.
                fileName = fullPath + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

                if (!string.IsNullOrEmpty(fileName)) {
                    StreamWriter file = new StreamWriter(fileName, false, Encoding.UTF8);
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Radio ID");
                    sb.Append(";Time");
                    sb.Append(";Type");
                    sb.Append(";Latitude");
                    sb.Append(";Longitude");
                    // Only METRIC gives "m"; every other system labels the column "ft". The
                    // altitude values below are written as stored, with no conversion.
                    String alt = (Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.METRIC)? "m":"ft";
                    sb.Append(";" + String.Format("Alt. ({0})", alt));
                    sb.Append(";GPS Conf. Level (%)");
                    sb.Append(";RSSI (dBm)\r\n");
                    // Each line already ends in CRLF, so Write and not WriteLine, which would add an
                    // empty line.
                    file.Write(sb.ToString());
                    // Rows are written from the last mark to the first, so the file lists marks in
                    // reverse of the list order. An empty list gives a file with only the header.
                    for (int i = (marks.Count-1); i >= 0; i--) {

                        SampleMark sample = marks[i];
                        StringBuilder sbFile = new StringBuilder();
                        double altitude = sample.Altitude;
                        String latitude = Util.DegreeToDegreeMinSec(sample.Latitude, true, (Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL));
                        String longitude = Util.DegreeToDegreeMinSec(sample.Longitude, false, (Options.Instance.LatLonFormat == COORDINATE_FORMAT.SIGNAL));

                        sbFile.Append(sample.Id);
                        sbFile.Append(";" + sample.Timestamp);
                        // Only Triggered prints TRIGG; Site, RSSI and any other type print IMMED.
                        sbFile.Append(";" + ((sample.Sampletype == SampleType.Triggered) ? "TRIGG" : "IMMED"));
                        sbFile.Append(";" + latitude);
                        sbFile.Append(";" + longitude);
                        sbFile.Append(";" + altitude);
                        sbFile.Append(";" + sample.LevelOfConfidence);
                        sbFile.Append(";" + sample.Rssi + "\r\n");
                        file.Write(sbFile.ToString());
                    }
                    file.Close();

                }
                else {
                    throw new ArgumentNullException();
                }
                
            }
            catch (Exception exC) {
                throw exC;                
            }
            return fileName;
        }        
    }
}
