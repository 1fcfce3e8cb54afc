using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Garlevik.Lrrp.Model;
using SsInboundController;
using SsInboundController.ControllerSSIB;
using SsInboundController.Model;
using Xunit;

namespace Tests.Inbound
{
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Options.Instance is global, so the previous instance is kept here and put back in
        /// Dispose.
        /// </summary>
        private readonly Options _saved = Options.Instance;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "inbound-" + Guid.NewGuid().ToString("N"));

        public ExportTests()
        {
            Directory.CreateDirectory(_dir);
            Options.Instance = OptionsTests.Valid();
            // Stored marks live in the controller singleton, so they are cleared on both ends to
            // keep tests from seeing each other's marks.
            SsibController.Instance.ClearStoredMarks();
        }

        public void Dispose()
        {
            SsibController.Instance.ClearStoredMarks();
            Options.Instance = _saved;
            Directory.Delete(_dir, true);
        }

        private static string Save(Constants.OUTPUT_FORMAT format, string dir)
        {
            SsibController.Instance.SetPathAttribute(format, dir, "");
            return SsibController.Instance.SaveOutput();
        }

        [Fact]
        public void KmlGpxAndCsvHoldTheMarksWithAPosition()
        {
            // With no marks stored, saving writes no file and returns null.
            Assert.Null(Save(Constants.OUTPUT_FORMAT.CSV, _dir));
            // -56 dBm less 0x3380 (51.5 dB) gives -107.5 dBm, inside the 110..105 band.
            var rssi = new RssiReport(0, 1, 0, 0, 0, null, 0x3380, 0, 0, 0, 0);
            // An immediate report without a position gives no KML file either, since KML takes
            // only marks with a position.
            SsibController.Instance.InsertSampleMark(new LrrpImmediateReport { RadioID = 5, InboundRssi = rssi });
            Assert.Null(Save(Constants.OUTPUT_FORMAT.KML, _dir));
            SsibController.Instance.InsertSampleMark(new LrrpTriggeredReport
            {
                RadioID = 6, Latitude = 59.5, Longitude = -10.25, Altitude = 23, LevelOfConfidence = 68, InboundRssi = rssi
            });

            string kml = File.ReadAllText(Save(Constants.OUTPUT_FORMAT.KML, _dir));
            Assert.Contains("<coordinates>-10.25,59.5,23</coordinates>", kml);
            Assert.Contains("<name>-110 to -105 (dBm)</name><open>0</open><Placemark><name>-107.5 dBm</name>", kml);
            Assert.Contains("<styleUrl>#msn_target2</styleUrl>", kml);
            // Splitting on the tag gives two pieces, so there is exactly one placemark, the
            // positioned one.
            Assert.Equal(2, kml.Split(new[] { "<Placemark>" }, StringSplitOptions.None).Length);

            string gpx = File.ReadAllText(Save(Constants.OUTPUT_FORMAT.GPX, _dir));
            Assert.Contains("<wpt lon=\"-10.25\" lat=\"59.5\"><ele>23</ele><name>-107.5 dBm</name>", gpx);
            Assert.Contains("|FFFF00</sym>", gpx);
            // GPX also leaves out the mark without a position.
            Assert.DoesNotContain("Radio ID: 5", gpx);

            string[] csv = File.ReadAllLines(Save(Constants.OUTPUT_FORMAT.CSV, _dir));
            Assert.Equal("Radio ID;Time;Type;Latitude;Longitude;Alt. (m);GPS Conf. Level (%);RSSI (dBm)", csv[0]);
            Assert.StartsWith("6;", csv[1]);
            // 59.5 degrees is 59° 30' 0" and -10.25 is -10° 15' 0". The CSV is ';'-separated and
            // keeps the position-less mark with zeros.
            Assert.EndsWith(";TRIGG;59° 30' 0\";-10° 15' 0\";23;68;-107.5", csv[1]);
            Assert.EndsWith(";IMMED;0° 0' 0\";0° 0' 0\";0;0;-107.5", csv[2]);
        }

        [Fact]
        public void CoordinatesAndRssiKeepTheirSignAndPoint()
        {
            // Just west of the prime meridian the degrees are 0; the sign must stay.
            Assert.Equal("-0° 15' 0\"", Util.DegreeToDegreeMinSec(-0.25, false, true));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes a decimal comma, so this checks that the mark text keeps the point
            // whatever the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var mark = new SampleMark(SampleType.Triggered, 6, -107.5, 59.5, -0.25, 23, 68, "");
                Assert.Equal("TRIGG,6,59.5,-0.25,23,68,-107.5\r\n", mark.ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
