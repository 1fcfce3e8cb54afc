using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using SsInboundController;
using SsOutboundController.Controller;
using SsOutboundController.Model;

namespace SsOutbound
{
    /// <summary>
    /// Example caller of the outbound survey controllers: loads the options, restores the samples
    /// of an earlier run, connects to the radio, takes an RSSI sample, a keyed site sample and one
    /// sample per beacon heard, exports KML, GPX and CSV and prints what came back.
    /// Arguments: [--indoor] [--beacons N] [--clean].
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Controller callbacks add the "connected" string, int error codes or SampleMark objects
        /// here, and the main thread takes them in order.
        /// </summary>
        private static readonly BlockingCollection<object> _events = new BlockingCollection<object>();

        public static int Main(string[] args)
        {
            // "--beacons" as the last argument throws IndexOutOfRangeException, and a non-numeric
            // count throws FormatException.
            int beacons = args.Contains("--beacons") ? int.Parse(args[Array.IndexOf(args, "--beacons") + 1]) : 0;

            // The options file beside the program, else the user settings, else loopback defaults.
            Options.Load();
            if (Options.Instance == null) { Options.LoadSettings(); }
            if (Options.Instance == null) { Options.Instance = LoopbackOptions(); }
            // Every run sets this from the arguments, overriding the loaded value.
            Options.Instance.IndoorSurvey = args.Contains("--indoor");
            try
            {
                // Validation comes before both saves, so invalid options are never persisted. The
                // program exits with 1 instead.
                Options.Instance.Validate();
            }
            catch (InvalidObjectException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            // Saving to both the options file and the user settings means either source finds
            // these options on the next run.
            Options.Instance.Save();
            Options.Instance.SaveSettings();
            Console.WriteLine("Radio {0}, LRRP port {1}, beacon port {2}, {3}", Options.Instance.RadioIp,
                Options.Instance.BindPort, Options.Instance.BindBeaconPort, Options.Instance.IndoorSurvey ? "indoor" : "outdoor");

            XcmpController controller = XcmpController.Instance;
            // Cleaning comes before the restore check, so a cleaned database has nothing to
            // restore.
            if (args.Contains("--clean")) { controller.CleanDB(); }
            bool recovered = DBAdapter.Instance.HasSampleToRestore();
            if (recovered)
            {
                var restored = controller.RestoreSamples();
                Console.WriteLine("Restored {0} sample(s) of an earlier run:", restored.Count);
                restored.ForEach(Print);
            }

            controller.OnRadioConnect += () => _events.Add("connected");
            controller.OnError += code => _events.Add(code);
            controller.OnRssiResult += (sample, state) => _events.Add(sample);
            controller.Connect(recovered);
            object connected;
            // Only the first event counts. After 15 s with no event, connected stays null and "no
            // answer" is printed. An error code or sample arriving first counts as a failure.
            _events.TryTake(out connected, 15000);
            if (!"connected".Equals(connected))
            {
                Console.WriteLine("Connection error {0}: {1}", connected, connected is int ? Util.ErrorMessage((int)connected) : "no answer");
                controller.Disconnect();
                return 1;
            }
            Console.WriteLine("Connected to the radio");

            Sample(controller, SampleType.RSSI, true);
            Sample(controller, SampleType.Site, false);

            if (beacons > 0)
            {
                var beacon = new AutoResetEvent(false);
                BeaconController.Instance.OnBeaconMessageArrived += () => beacon.Set();
                BeaconController.Instance.Listen();
                for (int i = 0; i < beacons; i++)
                {
                    Console.WriteLine("Waiting for a beacon on port {0} ...", Options.Instance.BindBeaconPort);
                    // Reset drops a beacon signalled during the previous sample, so each wait is
                    // for a new one. A 60 s silence ends the loop early.
                    beacon.Reset();
                    if (!beacon.WaitOne(60000)) { Console.WriteLine("No beacon heard"); break; }
                    Console.WriteLine("Beacon heard");
                    Sample(controller, SampleType.RSSI, true);
                }
                BeaconController.Instance.Disconnect();
            }

            string folder = Path.Combine(Environment.CurrentDirectory, "survey");
            Directory.CreateDirectory(folder);
            foreach (var format in new[] { Constants.OUTPUT_FORMAT.KML, Constants.OUTPUT_FORMAT.GPX, Constants.OUTPUT_FORMAT.CSV })
            {
                // Every format is written to the same folder with the same prefix. SaveOutput
                // returns null when it wrote nothing.
                controller.SetPathAttribute(format, folder, "survey_");
                Console.WriteLine("{0}: {1}", format, controller.SaveOutput() ?? "nothing to write (no sample with a position)");
            }
            Console.WriteLine("{0} sample(s) in the survey", controller.CollectedMarks.Count);
            controller.Disconnect();
            return 0;
        }

        /// <summary>
        /// Requests one sample and prints it, or the error that came instead.
        /// </summary>
        private static void Sample(XcmpController controller, SampleType type, bool noKeyUp)
        {
            object result;
            // Stale events are drained first, so the result taken below answers this request.
            while (_events.TryTake(out result)) { }
            controller.RequestRSSIStatus(type, noKeyUp);
            // After 20 s with no event the sample counts as unanswered. Anything other than a
            // SampleMark is treated as an int error code.
            if (!_events.TryTake(out result, 20000)) { Console.WriteLine("No answer to the {0} sample", type); }
            else if (result is SampleMark) { Print((SampleMark)result); }
            else { Console.WriteLine("Sample error {0}: {1}", result, Util.ErrorMessage((int)result)); }
        }

        private static void Print(SampleMark mark)
        {
            // InvariantCulture keeps a decimal point whatever the locale. For example, "0.##"
            // prints -85.456 as -85.46 and -85.0 as -85.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1:0.##} dBm at {2}, {3}, altitude {4} {5}, confidence {6} %, {7}",
                mark.Sampletype, mark.Rssi, mark.Latitude, mark.Longitude, mark.Altitude,
                Options.Instance.MeasurementSystem == MEASUREMENT_SYSTEM.ENGLISH ? "ft" : "m", mark.LevelOfConfidence, mark.Timestamp));
        }

        /// <summary>
        /// The defaults with the radio on loopback. The LRRP port differs from the radio's own
        /// (4001), as both are bound on the radio's address here.
        /// </summary>
        private static Options LoopbackOptions()
        {
            return new Options
            {
                RadioIp = "127.0.0.1", BindPort = 4002, BindBeaconPort = int.Parse(Options.DEFAULT_VALUE_BIND_BEACON_PORT),
                MeasurementSystem = Options.DEFAULT_VALUE_MEASUREMENT_SYSTEM, LatLonFormat = Options.DEFAULT_VALUE_COORDINATE_FORMAT,
                TimestampFrom = Options.DEFAULT_VALUE_TIMESTAMP_FROM, SampleTime = Options.DEFAULT_VALUE_SAMPLE_TIME,
                Range0 = Options.DEFAULT_VALUE_RSSI_RANGE0, Range1Begin = Options.DEFAULT_VALUE_RSSI_RANGE1_BEGIN,
                Range1End = Options.DEFAULT_VALUE_RSSI_RANGE1_END, Range2Begin = Options.DEFAULT_VALUE_RSSI_RANGE2_BEGIN,
                Range2End = Options.DEFAULT_VALUE_RSSI_RANGE2_END, Range3Begin = Options.DEFAULT_VALUE_RSSI_RANGE3_BEGIN,
                Range3End = Options.DEFAULT_VALUE_RSSI_RANGE3_END, Range4 = Options.DEFAULT_VALUE_RSSI_RANGE4,
                Range0Color = Options.DEFAULT_VALUE_RANGE0, Range1Color = Options.DEFAULT_VALUE_RANGE1,
                Range2Color = Options.DEFAULT_VALUE_RANGE2, Range3Color = Options.DEFAULT_VALUE_RANGE3,
                Range4Color = Options.DEFAULT_VALUE_RANGE4
            };
        }
    }
}
