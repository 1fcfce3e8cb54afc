/*
 * Holds the application's configuration as one shared instance in Options.Instance, which the
 * controllers read for the radio address, ports, units, coordinate format and RSSI thresholds. It
 * is persisted two separate ways. Save and Load serialize the whole object as XML in a file beside
 * the executable, while SaveSettings and LoadSettings copy each field to and from the user-scoped
 * application settings. Colors are held as Color values but reach the XML only through hex string
 * properties, because the Color properties themselves are excluded. Validate checks the radio
 * address, the sample time and the order of the RSSI thresholds, and reports every problem in one
 * exception.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SsOutboundController.Model
{
    [Serializable]
    public class Options
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Load creates instances through
        /// it, leaving each property at its type default until the XML fills it in.
        /// </summary>
        public Options()
        {
            
        }

        /// <summary>
        /// This is shared state read by other classes. It stays null until something assigns it,
        /// and LoadSettings sets it back to null on failure.
        /// </summary>
        public static Options Instance { get; set; }

        public string RadioIp { get; set; }

        public UInt16 BindPort { get; set; }

        public MEASUREMENT_SYSTEM MeasurementSystem { get; set; }

        public Boolean MeasurementSystemChanged { get; set; }

        public COORDINATE_FORMAT LatLonFormat { get; set; }

        public TIMESTAMP_FROM TimestampFrom { get; set; }

        public Boolean IsAutomaticSample { get; set; }

        public Boolean IsAutomaticSampleChecked { get; set; }

        public int SampleTime { get; set; }

        public int Range0 { get; set; }

        public int Range1Begin { get; set; }

        public int Range1End { get; set; }

        public int Range2Begin { get; set; }

        public int Range2End { get; set; }

        public int Range3Begin { get; set; }

        public int Range3End { get; set; }

        public int Range4 { get; set; }

        public Boolean IndoorSurvey { get; set; }
        
        public Boolean ConnectPlus { get; set; }

        public Boolean ConnectPlusChecked { get; set; }

        public Boolean UseBeacon { get; set; }

        /// <summary>
        /// BeaconController.Listen reads this as the local UDP port for beacons.
        /// </summary>
        public int BindBeaconPort { get; set; }
        
        /// <summary>
        /// XmlSerializer never writes constants. Unlike the numeric BindPort and BindBeaconPort
        /// properties, the port defaults here are strings, so they must be parsed before they can
        /// be assigned.
        /// </summary>
        [XmlIgnore]
        public const String DEFAULT_VALUE_BIND_BEACON_PORT = "10000";

        [XmlIgnore]
        public const String DEFAULT_VALUE_RADIO_IP = "";

        [XmlIgnore]
        public const String DEFAULT_VALUE_BIND_PORT = "4001";

        /// <summary>
        /// The default colors for ranges 0 to 4 run red, orange, yellow, green and blue.
        /// LoadSettings assigns them because the settings store holds no colors.
        /// </summary>
        [XmlIgnore]
        public static readonly Color DEFAULT_VALUE_RANGE0 = Color.FromArgb(255, 0, 0);

        [XmlIgnore]
        public static readonly Color DEFAULT_VALUE_RANGE1 = Color.FromArgb(255, 128, 0);

        [XmlIgnore]
        public static readonly Color DEFAULT_VALUE_RANGE2 = Color.FromArgb(255, 255, 0);

        [XmlIgnore]
        public static readonly Color DEFAULT_VALUE_RANGE3 = Color.FromArgb(0, 255, 0);

        [XmlIgnore]
        public static readonly Color DEFAULT_VALUE_RANGE4 = Color.FromArgb(0, 0, 255);
        
        [XmlIgnore]
        public const MEASUREMENT_SYSTEM DEFAULT_VALUE_MEASUREMENT_SYSTEM = MEASUREMENT_SYSTEM.METRIC;

        [XmlIgnore]
        public const COORDINATE_FORMAT DEFAULT_VALUE_COORDINATE_FORMAT = COORDINATE_FORMAT.SIGNAL;

        [XmlIgnore]
        public const TIMESTAMP_FROM DEFAULT_VALUE_TIMESTAMP_FROM = TIMESTAMP_FROM.COMPUTER;
        
        [XmlIgnore]
        public const Boolean DEFAULT_VALUE_IS_AUTOMATIC_SAMPLE = true;

        [XmlIgnore]
        public const int DEFAULT_VALUE_SAMPLE_TIME = 120;

        [XmlIgnore]
        public const Boolean DEFAULT_VALUE_PROCEED_WITHOUT_GPS = false;

        [XmlIgnore]
        public const Boolean DEFAULT_CONNECT_PLUS = false;

        /// <summary>
        /// The default thresholds step down from 115 to 100 by 5, and each range's Begin equals the
        /// previous range's End. These values satisfy the strict ordering that Validate demands.
        /// </summary>
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE0 = 115;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE1_BEGIN = 115;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE1_END = 110;
        
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE2_BEGIN = 110;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE2_END = 105;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE3_BEGIN = 105;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE3_END = 100;

        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE4 = 100;

        [XmlIgnore]
        public const String DEFAULT_VALUE_KEY = "KEY_PLACEHOLDER";

        [XmlIgnore]
        public const String DEFAULT_VALUE_DELTA = "9E3779B9";

        /// <summary>
        /// Excluded from the XML; the matching Range0ColorARGB string property carries this value
        /// in its place.
        /// </summary>
        [XmlIgnore]
        public Color Range0Color { get; set; }

        [XmlIgnore]
        public Color Range1Color { get; set; }

        [XmlIgnore]
        public Color Range2Color { get; set; }

        [XmlIgnore]
        public Color Range3Color { get; set; }

        [XmlIgnore]
        public Color Range4Color { get; set; }
        
        /// <summary>
        /// The getter writes the packed ARGB integer as uppercase hex, so the default red
        /// FromArgb(255, 0, 0) becomes "FFFF0000". The setter puts "#" in front and parses the
        /// result with ColorTranslator.FromHtml. The same pair repeats for ranges 1 to 4.
        /// </summary>
        public String Range0ColorARGB 
        {
            get
            {
                return Range0Color.ToArgb().ToString("X");
            }
            set
            {
                Range0Color = ColorTranslator.FromHtml("#" + value);
            }
        }

        public String Range1ColorARGB
        {
            get
            {
                return Range1Color.ToArgb().ToString("X");
            }
            set
            {
                Range1Color = ColorTranslator.FromHtml("#" + value);
            }
        }

        public String Range2ColorARGB
        {
            get
            {
                return Range2Color.ToArgb().ToString("X");
            }
            set
            {
                Range2Color = ColorTranslator.FromHtml("#" + value);
            }
        }

        public String Range3ColorARGB
        {
            get
            {
                return Range3Color.ToArgb().ToString("X");
            }
            set
            {
                Range3Color = ColorTranslator.FromHtml("#" + value);
            }
        }

        public String Range4ColorARGB
        {
            get
            {
                return Range4Color.ToArgb().ToString("X");
            }
            set
            {
                Range4Color = ColorTranslator.FromHtml("#" + value);
            }
        }

        /// <summary>
        /// Collects every failure as one line of a single message and throws InvalidObjectException
        /// only at the end, so the caller sees all problems at once. A valid object returns with no
        /// effect.
        /// </summary>
        public void Validate()
        {
            StringBuilder sbErrors = new StringBuilder();
            // Spaces are removed only for this check; RadioIp itself keeps them.
            if (!Util.IsValidIP(this.RadioIp.Replace(" ", string.Empty)))
            {
                sbErrors.Append(String.Format(Properties.Resources.ERROR_MSG_FIELD_INVALID, Properties.Resources.FIELD_RADIO_IP) + "\r\n");
            }

            // The sample time matters only when automatic sampling is on, and then zero or a
            // negative value fails.
            if (this.IsAutomaticSample == true && this.SampleTime <= 0)
            {
                sbErrors.Append(String.Format(Properties.Resources.ERROR_MSG_FIELD_REQUIRED, Properties.Resources.FIELD_SAMPLE_TIME) + "\r\n");
            }

            // Negating both sides turns each test into Range0 <= Range1End and so on, so the
            // thresholds must fall strictly: Range0 > Range1End > Range2End > Range3End. With the
            // defaults 115, 110, 105, 100 nothing is added. Setting Range2End to 110 makes -110 >=
            // -110 true and fails. The Begin values and Range4 take no part.
            if (-this.Range0 >= -this.Range1End || -this.Range0 >= -this.Range2End || -this.Range0 >= -this.Range3End ||
                    -this.Range1End >= -this.Range2End || -this.Range1End >= -this.Range3End || -this.Range2End >= -this.Range3End)
            {
                sbErrors.Append(String.Format(Properties.Resources.ERROR_MSG_FIELD_INVALID, Properties.Resources.FIELD_RSSI_RANGE) + "\r\n");
            }

            if (sbErrors.Length > 0)
            {
                throw new InvalidObjectException(sbErrors.ToString());
            }
        }

        /// <summary>
        /// Overwrites the options file beside the executable with the whole object, color strings
        /// included; the resource OPTIONS_FILE supplies the file name.
        /// </summary>
        public void Save()
        {
            var xmlSerializer = new XmlSerializer(typeof(Options));
            TextWriter textWriter = new StreamWriter(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Resources.OPTIONS_FILE));
            xmlSerializer.Serialize(textWriter, this);
            textWriter.Close();
        }

        /// <summary>
        /// Stores each field in the user-scoped settings, then saves them. Colors are not stored,
        /// and the three enums are written as their member names so that LoadSettings can match
        /// them.
        /// </summary>
        public void SaveSettings()
        {
            Properties.Settings.Default.BindBeaconPort = this.BindBeaconPort;
            Properties.Settings.Default.BindPort = this.BindPort;
            Properties.Settings.Default.ConnectPlus = this.ConnectPlus;
            Properties.Settings.Default.ConnectPlusChecked = this.ConnectPlusChecked;
            Properties.Settings.Default.IndoorSurvey = this.IndoorSurvey;
            Properties.Settings.Default.IsAutomaticSample = this.IsAutomaticSample;
            Properties.Settings.Default.IsAutomaticSampleChecked = this.IsAutomaticSampleChecked;
            Properties.Settings.Default.LatLonFormat = this.LatLonFormat.ToString();
            Properties.Settings.Default.MeasurementSystem = this.MeasurementSystem.ToString();
            Properties.Settings.Default.MeasurementSystemChanged = this.MeasurementSystemChanged;
            Properties.Settings.Default.RadioIp = this.RadioIp;
            Properties.Settings.Default.Range0 = this.Range0;
            Properties.Settings.Default.Range1Begin = this.Range1Begin;
            Properties.Settings.Default.Range1End = this.Range1End;
            Properties.Settings.Default.Range2Begin = this.Range2Begin;
            Properties.Settings.Default.Range2End = this.Range2End;
            Properties.Settings.Default.Range3Begin = this.Range3Begin;
            Properties.Settings.Default.Range3End = this.Range3End;
            Properties.Settings.Default.Range4 = this.Range4;
            Properties.Settings.Default.SampleTime = this.SampleTime;
            Properties.Settings.Default.TimestampFrom = this.TimestampFrom.ToString();
            Properties.Settings.Default.UseBeacon = this.UseBeacon;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Replaces Options.Instance only when the file exists and holds at least one character. A
        /// missing or empty file leaves the current instance as it was, which may be null.
        /// </summary>
        public static void Load()
        {
            var xmlSerializer = new XmlSerializer(typeof(Options));
            var optionsFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Resources.OPTIONS_FILE);
            if (File.Exists(optionsFile))
            {
                TextReader textReader = new StreamReader(optionsFile);
                try
                {
                    // Peek returns -1 at the end of the stream, which here means the file is
                    // empty.
                    if (textReader.Peek() != -1)
                    {
                        Options.Instance = (Options)xmlSerializer.Deserialize(textReader);
                    }
                }
                finally
                {
                    textReader.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds Options.Instance from the settings store. Any exception leaves Options.Instance
        /// null, so callers must check for null after this call.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                Options.Instance = new Options();

                // An empty stored address counts as no saved settings, and the throw jumps
                // straight to the catch below.
                if (Properties.Settings.Default.RadioIp.Equals(String.Empty))
                {
                    throw new Exception();
                }
                Options.Instance.RadioIp = Properties.Settings.Default.RadioIp;
                Options.Instance.BindBeaconPort = Properties.Settings.Default.BindBeaconPort;
                Options.Instance.BindPort = Properties.Settings.Default.BindPort;
                Options.Instance.ConnectPlus = Properties.Settings.Default.ConnectPlus;
                Options.Instance.ConnectPlusChecked = Properties.Settings.Default.ConnectPlusChecked;
                Options.Instance.IndoorSurvey = Properties.Settings.Default.IndoorSurvey;
                Options.Instance.IsAutomaticSample = Properties.Settings.Default.IsAutomaticSample;
                Options.Instance.IsAutomaticSampleChecked = Properties.Settings.Default.IsAutomaticSampleChecked;
                Options.Instance.MeasurementSystemChanged = Properties.Settings.Default.MeasurementSystemChanged;
                Options.Instance.Range0 = Properties.Settings.Default.Range0;
                Options.Instance.Range1Begin = Properties.Settings.Default.Range1Begin;
                Options.Instance.Range1End = Properties.Settings.Default.Range1End;
                Options.Instance.Range2Begin = Properties.Settings.Default.Range2Begin;
                Options.Instance.Range2End = Properties.Settings.Default.Range2End;
                Options.Instance.Range3Begin = Properties.Settings.Default.Range3Begin;
                Options.Instance.Range3End = Properties.Settings.Default.Range3End;
                Options.Instance.Range4 = Properties.Settings.Default.Range4;
                Options.Instance.SampleTime = Properties.Settings.Default.SampleTime;
                Options.Instance.UseBeacon = Properties.Settings.Default.UseBeacon;

                // Only the exact member names written by SaveSettings match here. Any other text,
                // including the empty default, falls to the other value, so renaming SIGNAL,
                // METRIC or GPS would silently flip these options.
                if (Properties.Settings.Default.LatLonFormat.Equals("SIGNAL"))
                {
                    Options.Instance.LatLonFormat = COORDINATE_FORMAT.SIGNAL;
                }
                else
                {
                    Options.Instance.LatLonFormat = COORDINATE_FORMAT.HEMISPHERE;
                }

                if (Properties.Settings.Default.MeasurementSystem.Equals("METRIC"))
                {
                    Options.Instance.MeasurementSystem = MEASUREMENT_SYSTEM.METRIC;
                }
                else
                {
                    Options.Instance.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
                }

                if (Properties.Settings.Default.TimestampFrom.Equals("GPS"))
                {
                    Options.Instance.TimestampFrom = TIMESTAMP_FROM.GPS;
                }
                else
                {
                    Options.Instance.TimestampFrom = TIMESTAMP_FROM.COMPUTER;
                }

                // The settings store holds no colors, so every load resets them to the defaults.
                Options.Instance.Range0Color = Options.DEFAULT_VALUE_RANGE0;
                Options.Instance.Range1Color = Options.DEFAULT_VALUE_RANGE1;
                Options.Instance.Range2Color = Options.DEFAULT_VALUE_RANGE2;
                Options.Instance.Range3Color = Options.DEFAULT_VALUE_RANGE3;
                Options.Instance.Range4Color = Options.DEFAULT_VALUE_RANGE4;

            }
            catch (Exception)
            {
                Options.Instance = null;
            }
        }
    }
}
