using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SsInboundController;
using SsOutboundController.Controller;
using SsOutboundController.Model;
using Xunit;
using Options = SsOutboundController.Model.Options;

namespace Tests.Outbound
{
    public class ExportOptionsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "outbound-export-" + Guid.NewGuid().ToString("N"));
        private readonly XcmpController _controller = XcmpController.Instance;

        public ExportOptionsTests()
        {
            Directory.CreateDirectory(_folder);
            // Options is a static instance that the exports read, so each test starts from the
            // defaults.
            Options.Instance = DefaultOptions("127.0.0.1");
        }

        public void Dispose()
        {
            _controller.ClearMarks();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The options' defaults with the radio at the given address.
        /// </summary>
        internal static Options DefaultOptions(string radioIp)
        {
            return new Options
            {
                RadioIp = radioIp, BindPort = 4002, BindBeaconPort = 10000, SampleTime = Options.DEFAULT_VALUE_SAMPLE_TIME,
                Range0 = 115, Range1Begin = 115, Range1End = 110, Range2Begin = 110, Range2End = 105, Range3Begin = 105, Range3End = 100, Range4 = 100,
                Range0Color = Options.DEFAULT_VALUE_RANGE0, Range1Color = Options.DEFAULT_VALUE_RANGE1, Range2Color = Options.DEFAULT_VALUE_RANGE2,
                Range3Color = Options.DEFAULT_VALUE_RANGE3, Range4Color = Options.DEFAULT_VALUE_RANGE4
            };
        }

        private string Save(Constants.OUTPUT_FORMAT format)
        {
            _controller.SetPathAttribute(format, _folder, "s_");
            return _controller.SaveOutput();
        }

        [Fact]
        public void ExportsPlaceEachMarkInItsRssiBandWithItsColour()
        {
            _controller.ClearMarks();
            _controller.CollectedMarks.Add(new SampleMark(SampleType.Site, -90, 59.5, 10.25, 23, 68, "01/02/2026 10:00:00"));
            _controller.CollectedMarks.Add(new SampleMark(SampleType.RSSI, -120, 59.5, 10.25, 23, 68, "01/02/2026 10:00:01"));
            _controller.CollectedMarks.Add(new SampleMark(SampleType.RSSI, -112.7, -33.8688, 10.25, 23, 68, "01/02/2026 10:00:02"));
            _controller.CollectedMarks.Add(new SampleMark(SampleType.RSSI, -95, 59.5, 10.25, 23, 68, "01/02/2026 10:00:03"));
            // This mark sits at 0,0: the KML and GPX leave it out, the CSV keeps it.
            _controller.CollectedMarks.Add(new SampleMark(SampleType.RSSI, -101, 0, 0, 0, 0, "01/02/2026 10:00:04"));

            XNamespace k = "http://www.opengis.net/kml/2.2";
            var kml = XDocument.Load(Save(Constants.OUTPUT_FORMAT.KML));
            var styles = kml.Descendants(k + "Placemark").Select(p => p.Element(k + "name").Value + "=" + p.Element(k + "styleUrl").Value);
            // -120 falls in band 0, -112.7 in band 1 and -95 in band 4. The site mark takes its
            // own style whatever its RSSI.
            Assert.Equal(new[] { "Site=#msn_triangle", "-120 dBm=#msn_target0", "-112.7 dBm=#msn_target1", "-95 dBm=#msn_target4" }, styles);
            Assert.Equal("Less Than -115 (dBm)", kml.Descendants(k + "Placemark").ElementAt(1).Parent.Element(k + "name").Value);
            Assert.EndsWith("|FF8000", kml.Descendants(k + "Style").Single(s => (string)s.Attribute("id") == "sn_target1").Descendants(k + "href").Single().Value);
            // KML coordinates are longitude,latitude,altitude.
            Assert.Equal("10.25,-33.8688,23", kml.Descendants(k + "coordinates").ElementAt(2).Value);

            var gpx = XDocument.Load(Save(Constants.OUTPUT_FORMAT.GPX));
            Assert.Equal(new[] { "24|FF0000|a00", "24|FF0000", "24|FF8000", "24|0000FF" },
                gpx.Descendants("sym").Select(s => string.Join("|", s.Value.Split('|').Skip(4))));
            // -33.8688° gives 0.8688 * 60 = 52.128', and 0.128 * 60 = 7.68".
            Assert.Contains("Latitude: -33° 52' 7.68\"", gpx.Descendants("desc").ElementAt(2).Value);

            var csv = File.ReadAllLines(Save(Constants.OUTPUT_FORMAT.CSV));
            // The file may start with a byte order mark, so it is trimmed before comparing.
            Assert.Equal("Time;Type;Latitude;Longitude;Alt. (m);GPS Conf. Level (%);RSSI (dBm)", csv[0].TrimStart('\uFEFF'));
            // The RSSI column drops the fraction: -112.7 is written as -112.
            Assert.Equal("01/02/2026 10:00:02;RSSI;-33° 52' 7.68\";10° 15' 0\";23;68;-112", csv[3]);
            // One header line and five marks, the 0,0 mark included.
            Assert.Equal(6, csv.Length);

            _controller.ClearMarks();
            _controller.CollectedMarks.Add(new SampleMark(SampleType.RSSI, -101, 0, 0, 0, 0, "01/02/2026 10:00:04"));
            // With no mark to place, the KML is not written and null comes back, while the CSV is
            // still written.
            Assert.Null(Save(Constants.OUTPUT_FORMAT.KML));
            Assert.NotNull(Save(Constants.OUTPUT_FORMAT.CSV));
        }

        [Fact]
        public void ValidateListsEachInvalidFieldAndOptionsRoundTrip()
        {
            Options.Instance.Validate();
            var bad = DefaultOptions("127.0.0");
            bad.IsAutomaticSample = true;
            bad.SampleTime = 0;
            bad.Range1End = 115;
            var error = Assert.Throws<InvalidObjectException>(() => bad.Validate());
            // Three faults, one line each: the address has three octets, the automatic sample time
            // is 0, and Range1End equals Range1Begin.
            Assert.Equal(3, error.Message.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);

            var saved = DefaultOptions("127.0.0.5");
            saved.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
            saved.Range2Color = System.Drawing.Color.FromArgb(1, 2, 3);
            saved.Save();
            // Save writes this file next to the executable. It is deleted in finally so it does
            // not reach later runs.
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "InterfaceOptions.bin");
            try
            {
                Options.Instance = null;
                Options.Load();
                Assert.Equal(new object[] { "127.0.0.5", MEASUREMENT_SYSTEM.ENGLISH, saved.Range2Color.ToArgb(), 105 },
                    new object[] { Options.Instance.RadioIp, Options.Instance.MeasurementSystem, Options.Instance.Range2Color.ToArgb(), Options.Instance.Range2End });
            }
            finally
            {
                File.Delete(file);
            }

            saved.TimestampFrom = TIMESTAMP_FROM.GPS;
            saved.SaveSettings();
            Options.LoadSettings();
            // Settings keep the address, port, units and timestamp source, but not the band
            // colours, which come back as the defaults.
            Assert.Equal(new object[] { "127.0.0.5", (ushort)4002, MEASUREMENT_SYSTEM.ENGLISH, TIMESTAMP_FROM.GPS, Options.DEFAULT_VALUE_RANGE2.ToArgb() },
                new object[] { Options.Instance.RadioIp, Options.Instance.BindPort, Options.Instance.MeasurementSystem, Options.Instance.TimestampFrom, Options.Instance.Range2Color.ToArgb() });
            saved.RadioIp = string.Empty;
            saved.SaveSettings();
            Options.LoadSettings();
            // Settings saved with an empty radio address load as no Options instance at all.
            Assert.Null(Options.Instance);
        }
    }
}
