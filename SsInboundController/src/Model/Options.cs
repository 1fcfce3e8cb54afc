/*
 * Holds the program's settings as one shared Options object in the static Instance, with defaults
 * kept as constants. Validate checks single fields and rules across fields, then throws one
 * exception that lists every failure. There are two ways to store the object. Save, Load and
 * Deserialize use an XML file next to the executable. SaveSettings and LoadSettings use the
 * Settings.Default store. Deserialize fills an Instance that already exists, so LoadSettings or
 * Load must set it first. Colors travel only through the XML file, as hex strings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using SsInboundController.Properties;

namespace SsInboundController.Model
{
    /// <summary>
    /// Plain settings object. XmlSerializer needs the public parameterless constructor and the
    /// public read/write properties. The constants and the static Instance are not written into the
    /// XML.
    /// </summary>
    [Serializable]
    public class Options
    {
        [XmlIgnore]
        public const string DEFAULT_VALUE_MNIS_IP = "";
        [XmlIgnore]
        public const string DEFAULT_VALUE_MNIS_PORT = "5000";
        [XmlIgnore]
        public const string DEFAULT_BIND_PORT = "4001";
        [XmlIgnore]
        public const string DEFAULT_CAI_ID = "12";
        [XmlIgnore]
        public const string DEFAULT_VALUE_INDIVIDUAL_TEXT_BOX = "";
        [XmlIgnore]
        public const MEASUREMENT_SYSTEM DEFAULT_VALUE_MEASUREMENT_SYSTEM = MEASUREMENT_SYSTEM.METRIC;
        /// <summary>
        /// Default for LatLonFormat. LoadSettings and Deserialize map any stored name other than
        /// SIGNAL to HEMISPHERE.
        /// </summary>
        [XmlIgnore]
        public const COORDINATE_FORMAT DEFAULT_VALUE_COORDINATE_FORMAT = COORDINATE_FORMAT.SIGNAL;
        [XmlIgnore]
        public const RADIO_RANGE_FORMAT DEFAULT_VALUE_RADIO_RANGE_FORMAT = RADIO_RANGE_FORMAT.INTERVAL;
        /// <summary>
        /// The default interval is radios 1 to 2. Validate rejects an interval only when the last
        /// index is below the first, so a range of one radio such as 3 to 3 passes.
        /// </summary>
        [XmlIgnore]
        public const int DEFAULT_VALUE_FIRST_RADIO_INDEX = 1;
        [XmlIgnore]
        public const int DEFAULT_VALUE_LAST_RADIO_INDEX = 2;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_DURING_HOURS = 0;
        /// <summary>
        /// The default listening window is 0h 10m 0s. The default spacing below is 0h 0m 20s.
        /// Validate needs the spacing to be shorter than the window, and 20s is shorter than 10m.
        /// </summary>
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_DURING_MINUTES = 10;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_DURING_SECONDS = 0;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_EVERY_HOURS = 0;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_EVERY_MINUTES = 0;
        /// <summary>
        /// Validate also uses this 20 as the smallest allowed window when the hours and minutes of
        /// the window are both zero.
        /// </summary>
        [XmlIgnore]
        public const int DEFAULT_VALUE_RECEIVING_RSSI_EVERY_SECONDS = 20;
        [XmlIgnore]         
        public const int DEFAULT_VALUE_NUMBER_CHOSEN_RADIOS = 0;
        [XmlIgnore]
        public const bool DEFAULT_VALUE_PROCEED_WITHOUT_GPS = false;
        [XmlIgnore]
        public const bool DEFAULT_CONNECT_PLUS = false;
        /// <summary>
        /// Five default colors for the five RSSI bands: red, orange, yellow, green, blue.
        /// LoadSettings always sets these colors, because the settings store does not hold colors.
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
        
        /// <summary>
        /// The default band bounds fall from 115 to 100 in steps of 5. Each band starts where the
        /// one before it ends. Validate needs Range0 &gt; Range1End &gt; Range2End &gt; Range3End;
        /// the defaults give 115 &gt; 110 &gt; 105 &gt; 100, so they pass.
        /// </summary>
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE0       = 115;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE1_BEGIN = 115;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE1_END   = 110;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE2_BEGIN = 110;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE2_END   = 105;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE3_BEGIN = 105;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE3_END   = 100;
        [XmlIgnore]
        public const int DEFAULT_VALUE_RSSI_RANGE4       = 100;
        [XmlIgnore]
        public const string DEFAULT_VALUE_KEY = "00000000 00000000 00000000 00000000";
        [XmlIgnore]
        public const string DEFAULT_VALUE_DELTA = "9E3779B9";

        public Options()
        {
        }

        /// <summary>
        /// Shared instance used by the rest of the program. XmlSerializer skips static members, so
        /// it is never written into the file. Load and LoadSettings replace it, and LoadSettings
        /// sets it to null when reading fails.
        /// </summary>
        public static Options Instance { get; set; }

        public string MnisIp { get; set; }
        /// <summary>
        /// Each of these Changed flags is only copied by the save and load methods here; nothing in
        /// this class sets them.
        /// </summary>
        public bool MnisIpChanged { get; set; }
        public UInt16 MnisPort { get; set; }
        public UInt16 CaiId { get; set; }
        public bool MnisPortChanged { get; set; }
        public UInt16 LocationServerPort { get; set; }
        public bool BindPortChanged { get; set; }
        public string IndividualTextBox { get; set; }
        /// <summary>
        /// Holds radio numbers as boxed Int32 values. LoadSettings and Deserialize build it that
        /// way. In INDIVIDUAL mode, Validate needs at least one entry, and it reads Count, so the
        /// list must not be null.
        /// </summary>
        public ArrayList IndividualListRadios { get; set; }

        public MEASUREMENT_SYSTEM MeasurementSystem { get; set; }
        public bool MeasurementSystemChanged { get; set; }
        public COORDINATE_FORMAT LatLonFormat { get; set; }
        public RADIO_RANGE_FORMAT RadioRangeFormat { get; set; }
        public int FirstRadioIndex { get; set; }
        public int LastRadioIndex { get; set; }
        /// <summary>
        /// Each time span is stored as separate hour, minute and second fields. Validate compares
        /// them field by field and does not total them into seconds.
        /// </summary>
        public int ReceivingRssiDuringHours { get; set; }
        public int ReceivingRssiDuringMinutes { get; set; }
        public int ReceivingRssiDuringSeconds { get; set; }
        public int ReceivingRssiEveryHours { get; set; }
        public int ReceivingRssiEveryMinutes { get; set; }
        public int ReceivingRssiEverySeconds { get; set; }
        public int NumberChosenRadio { get; set; }

        /// <summary>
        /// RSSI band bounds. Validate checks only Range0 and the three End values. The Begin values
        /// and Range4 are stored but not checked.
        /// </summary>
        public int Range0 { get; set; }
        public int Range1Begin { get; set; }
        public int Range1End { get; set; }
        public int Range2Begin { get; set; }
        public int Range2End { get; set; }
        public int Range3Begin { get; set; }
        public int Range3End { get; set; }
        public int Range4 { get; set; }
        public bool ConnectPlus { get; set; }
        public bool IndoorSurvey { get; set; }

        /// <summary>
        /// Colors are not written as Color values. The matching ARGB string properties below carry
        /// them in and out of the XML.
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
        /// Getter writes the color's 32-bit ARGB value as uppercase hex. For example, red (255, 0,
        /// 0) with full alpha gives FFFF0000. Setter puts "#" in front and parses it with
        /// ColorTranslator.FromHtml.
        /// </summary>
        public string Range0ColorARGB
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
        public string Range1ColorARGB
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
        public string Range2ColorARGB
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
        public string Range3ColorARGB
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
        public string Range4ColorARGB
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
        /// Runs every check, even after one fails. Each failure adds one formatted line ending in
        /// CRLF. If any line was added, it throws a single InvalidObjectException whose message
        /// holds all the lines. MnisIp must not be null, because Replace is called on it.
        /// </summary>
        public void Validate()
        {
            StringBuilder errors = new StringBuilder();
            // Spaces are removed before the check, so an address typed with stray spaces is judged
            // without them.
            if (!Util.IsValidIP(MnisIp.Replace(" ", string.Empty)))
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RADIO_IP) + "\r\n");
            }
            // Which radio check applies depends on the mode. INTERVAL checks the index order.
            // Every other mode checks the individual list.
            if (RadioRangeFormat == RADIO_RANGE_FORMAT.INTERVAL)
            {
                if (LastRadioIndex < FirstRadioIndex)
                {
                    errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RADIO_RANGE) + "\r\n");
                }
            }
            else
            {
                if (IndividualListRadios.Count < 1)
                {
                    errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RADIO_RANGE) + "\r\n");
                }
            }
            // A window of zero hours and zero minutes must have at least 20 seconds. For example,
            // 0:0:15 fails and 0:0:20 passes. Any window of a minute or more passes this check.
            if (ReceivingRssiDuringHours == 0 && ReceivingRssiDuringMinutes == 0 && ReceivingRssiDuringSeconds < DEFAULT_VALUE_RECEIVING_RSSI_EVERY_SECONDS)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RECEIVING_DURING) + "\r\n");
            }
            // The spacing has a minimum of 5 seconds, checked only when its hours and minutes are
            // zero. So 0:0:4 fails and 0:1:0 passes.
            if (ReceivingRssiEveryHours == 0 && ReceivingRssiEveryMinutes == 0 && ReceivingRssiEverySeconds < 5)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RECEIVING_EVERY) + "\r\n");
            }
            // Both ports are UInt16, so zero is the only value these checks reject.
            if (LocationServerPort < 1)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_BIND_PORT) + "\r\n");
            }
            // CaiId must be between 1 and 255, inclusive.
            if (CaiId < 1 || CaiId > 255)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_CAI_ID) + "\r\n");
            }
            if (MnisPort < 1)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_MNIS_PORT) + "\r\n");
            }
            // Compares spacing against window as hours, then minutes, then seconds. It fails when
            // the spacing is equal or greater. For example, window 0:10:0 with spacing 0:0:20
            // passes, because the minutes 0 < 10 decide it. Spacing 0:10:0 fails, because all
            // three fields are equal.
            if (ReceivingRssiEveryHours > ReceivingRssiDuringHours ||
                ReceivingRssiEveryHours == ReceivingRssiDuringHours &&
                ReceivingRssiEveryMinutes > ReceivingRssiDuringMinutes ||
                ReceivingRssiDuringHours == ReceivingRssiEveryHours &&
                ReceivingRssiEveryMinutes == ReceivingRssiDuringMinutes &&
                ReceivingRssiEverySeconds > ReceivingRssiDuringSeconds ||
                ReceivingRssiDuringHours == ReceivingRssiEveryHours &&
                ReceivingRssiEveryMinutes == ReceivingRssiDuringMinutes &&
                ReceivingRssiEverySeconds == ReceivingRssiDuringSeconds)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_INTERVALS) + "\r\n");
            }
            // The band ends must fall strictly: Range0 > Range1End > Range2End > Range3End. If any
            // two are equal, such as Range1End = Range2End = 105, the check fails.
            if (Range0 <= Range1End ||
                Range0 <= Range2End ||
                Range0 <= Range3End ||
                Range1End <= Range2End ||
                Range1End <= Range3End ||
                Range2End <= Range3End)
            {
                errors.Append(string.Format(Resources.ERROR_MSG_FIELD_INVALID, Resources.FIELD_RSSI_RANGE) + "\r\n");
            }
            // Callers learn of a failure only through this exception; nothing else is returned.
            if (errors.Length > 0)
            {
                throw new InvalidObjectException(errors.ToString());
            }
        }
        /// <summary>
        /// Writes the whole object as XML to the options file in the executable's folder, replacing
        /// any earlier file. Properties appear in declaration order, one element per line, and
        /// Deserialize depends on that layout.
        /// </summary>
        public void Save()
        {
            var formatter = new XmlSerializer(typeof(Options));
            // The path is the folder of the running executable joined with the file name from the
            // resources. Load and Deserialize build the same path.
            TextWriter Filestream = new StreamWriter(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),Resources.OPTIONS_FILE));
            formatter.Serialize(Filestream, this);
            Filestream.Close();
        }
        /// <summary>
        /// Replaces Instance only when the file exists and is not empty; otherwise Instance stays
        /// as it was. Any failure, including a malformed file, is only written to the console.
        /// </summary>
        public static void Load()
        {
            try
            {
                // The serializer is built before the file check, so the XmlSerializer setup
                // happens on every call.
                var formatter = new XmlSerializer(typeof(Options));
                if (File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),Resources.OPTIONS_FILE)))
                {
                    // Disposed on every path, so a malformed file is not left open.
                    using (TextReader fileStream = new StreamReader(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),Resources.OPTIONS_FILE)))
                    {
                        if (fileStream.Peek() != -1)
                        {
                            Instance = (Options)formatter.Deserialize(fileStream);
                        }
                        fileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Source);
            }

        }
        /// <summary>
        /// Copies each stored field into Settings.Default and then saves that store. Enums are
        /// stored by name. The radio list is stored as text with commas between items. Colors are
        /// not stored here.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Default.LocationServerPort = LocationServerPort;
            Settings.Default.BindPortChanged = BindPortChanged;
            Settings.Default.CaiId = CaiId;
            Settings.Default.ConnectPlus = ConnectPlus;
            Settings.Default.FirstRadioIndex = FirstRadioIndex;
            Settings.Default.IndividualTextBox = IndividualTextBox;
            Settings.Default.IndoorSurvey = IndoorSurvey;
            Settings.Default.LastRadioIndex = LastRadioIndex;
            Settings.Default.MeasurementSystemChanged = MeasurementSystemChanged;
            Settings.Default.MnisIp = MnisIp;
            Settings.Default.MnisIpChanged = MnisIpChanged;
            Settings.Default.MnisPort = MnisPort;
            Settings.Default.MnisPortChanged = MnisPortChanged;
            Settings.Default.NumberChosenRadio = NumberChosenRadio;
            Settings.Default.Range0 = Range0;
            Settings.Default.Range1Begin = Range1Begin;
            Settings.Default.Range1End = Range1End;
            Settings.Default.Range2Begin = Range2Begin;
            Settings.Default.Range2End = Range2End;
            Settings.Default.Range3Begin = Range3Begin;
            Settings.Default.Range3End = Range3End;
            Settings.Default.Range4 = Range4;           
            Settings.Default.ReceivingRssiDuringHours = ReceivingRssiDuringHours;
            Settings.Default.ReceivingRssiDuringMinutes = ReceivingRssiDuringMinutes;
            Settings.Default.ReceivingRssiDuringSeconds = ReceivingRssiDuringSeconds;
            Settings.Default.ReceivingRssiEveryHours = ReceivingRssiEveryHours;
            Settings.Default.ReceivingRssiEveryMinutes = ReceivingRssiEveryMinutes;
            Settings.Default.ReceivingRssiEverySeconds = ReceivingRssiEverySeconds;
            // Enum values are stored as their names, such as "METRIC". LoadSettings compares
            // against these names when reading them back.
            Settings.Default.LatLonFormat = LatLonFormat.ToString();
            Settings.Default.RadioRangeFormat = RadioRangeFormat.ToString();
            Settings.Default.MeasurementSystem = MeasurementSystem.ToString();
            // Joins the radios with commas, with no trailing comma. For example, the list [101,
            // 205] becomes "101,205". If going through the list throws, such as for a null list,
            // the error is ignored and whatever text was built so far is stored; a null list gives
            // "".
            string radiosText = "";
            try
            {
                foreach (var o in IndividualListRadios)
                {
                    if (radiosText.Length > 0)
                        radiosText += ",";
                    radiosText += o.ToString();
                }
            }
            catch (Exception) { }
            Settings.Default.IndividualListRadios = radiosText;
            // Nothing is kept on disk until this call.
            Settings.Default.Save();
        }

        /// <summary>
        /// Builds a fresh Instance from Settings.Default. It fills the fields in order, then the
        /// enums, then the radio list, then the default colors. Any exception along the way leaves
        /// Instance as null, so callers must check for null afterwards.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                // Instance is assigned before it is filled, so during this method it is only
                // partly set.
                Instance = new Options();
                Instance.LocationServerPort = Settings.Default.LocationServerPort;
                Instance.BindPortChanged = Settings.Default.BindPortChanged;
                Instance.CaiId = Settings.Default.CaiId;
                Instance.ConnectPlus = Settings.Default.ConnectPlus;
                Instance.FirstRadioIndex = Settings.Default.FirstRadioIndex;
                Instance.IndividualTextBox = Settings.Default.IndividualTextBox;
                Instance.IndoorSurvey = Settings.Default.IndoorSurvey;
                Instance.LastRadioIndex = Settings.Default.LastRadioIndex;
                Instance.MeasurementSystemChanged = Settings.Default.MeasurementSystemChanged;
                Instance.MnisIp = Settings.Default.MnisIp;
                Instance.MnisIpChanged = Settings.Default.MnisIpChanged;
                Instance.MnisPort = Settings.Default.MnisPort;
                Instance.MnisPortChanged = Settings.Default.MnisPortChanged;
                Instance.NumberChosenRadio = Settings.Default.NumberChosenRadio;
                Instance.Range0 = Settings.Default.Range0;
                Instance.Range1Begin = Settings.Default.Range1Begin;
                Instance.Range1End = Settings.Default.Range1End;
                Instance.Range2Begin = Settings.Default.Range2Begin;
                Instance.Range2End = Settings.Default.Range2End;
                Instance.Range3Begin = Settings.Default.Range3Begin;
                Instance.Range3End = Settings.Default.Range3End;
                Instance.Range4 = Settings.Default.Range4;
                Instance.ReceivingRssiDuringHours = Settings.Default.ReceivingRssiDuringHours;
                Instance.ReceivingRssiDuringMinutes = Settings.Default.ReceivingRssiDuringMinutes;
                Instance.ReceivingRssiDuringSeconds = Settings.Default.ReceivingRssiDuringSeconds;
                Instance.ReceivingRssiEveryHours = Settings.Default.ReceivingRssiEveryHours;
                Instance.ReceivingRssiEveryMinutes = Settings.Default.ReceivingRssiEveryMinutes;
                Instance.ReceivingRssiEverySeconds = Settings.Default.ReceivingRssiEverySeconds;
                
                // Only an exact match with the first enum name picks that value. Any other text,
                // including an empty string, picks the second value. For example, "" gives
                // HEMISPHERE.
                if(Settings.Default.LatLonFormat.Equals(COORDINATE_FORMAT.SIGNAL.ToString()))
                {
                    Instance.LatLonFormat = COORDINATE_FORMAT.SIGNAL;
                }
                else
                {
                    Instance.LatLonFormat = COORDINATE_FORMAT.HEMISPHERE;
                }

                if(Settings.Default.MeasurementSystem.Equals(MEASUREMENT_SYSTEM.METRIC.ToString()))
                {
                    Instance.MeasurementSystem = MEASUREMENT_SYSTEM.METRIC;
                }
                else
                {
                    Instance.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
                }

                if(Settings.Default.RadioRangeFormat.Equals(RADIO_RANGE_FORMAT.INTERVAL.ToString()))
                {
                    Instance.RadioRangeFormat = RADIO_RANGE_FORMAT.INTERVAL;
                }
                else
                {
                    Instance.RadioRangeFormat = RADIO_RANGE_FORMAT.INDIVIDUAL;
                }


                // Empty pieces are dropped, so "101,,205" gives 101 and 205, and "" gives an empty
                // list. A piece that is not a number makes Convert.ToInt32 throw, which ends in
                // Instance = null.
                var individualsRadios = Settings.Default.IndividualListRadios.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Instance.IndividualListRadios = new ArrayList();
                for (int i = 0; i < individualsRadios.Length; i++)
                {
                    Instance.IndividualListRadios.Add(Convert.ToInt32(individualsRadios[i]));
                }

                // The settings store has no colors, so every call resets the band colors to the
                // defaults.
                Instance.Range0Color = DEFAULT_VALUE_RANGE0;
                Instance.Range1Color = DEFAULT_VALUE_RANGE1;
                Instance.Range2Color = DEFAULT_VALUE_RANGE2;
                Instance.Range3Color = DEFAULT_VALUE_RANGE3;
                Instance.Range4Color = DEFAULT_VALUE_RANGE4;

            }
            catch(Exception)
            {
                // Only a failure while reading leads here. It drops the partly filled object.
                Instance = null;
            }
        }

        /// <summary>
        /// Reads the options file line by line, without an XML parser. It expects the layout Save
        /// writes: each element on its own line, in declaration order. It writes the values into
        /// the existing Instance. Any exception, including one from a null Instance or an
        /// unexpected line, goes to the caller.
        /// </summary>
        public static void Deserialize()
        {
            try
            {
                // When the file is missing, nothing changes and no error is raised.
                if (File.Exists(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), Resources.OPTIONS_FILE)))
                {
                    TextReader fileStream = new StreamReader(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), Resources.OPTIONS_FILE));
                    // Reads the whole file into memory so that each line can be taken in turn.
                    StringReader strReader = new StringReader(fileStream.ReadToEnd());
                    // Closed once read, so a parse error below leaves no file open.
                    fileStream.Close();
                    // The first two lines, the XML declaration and the opening root tag, are
                    // skipped without being checked.
                    strReader.ReadLine(); //XML
                    strReader.ReadLine(); //BEGIN OPTIONS
                    string str = strReader.ReadLine(); //DIGITAL RADIO IP
                    // The value is the text between the first ">" and the last "<". For example, "
                    // <MnisPort>5000</MnisPort>" gives "5000". Every later field uses the same
                    // step.
                    string strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.MnisIp = strOfstr;
                    str = strReader.ReadLine(); //IP CHANGED?
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.MnisIpChanged = Convert.ToBoolean(strOfstr);
                    str = strReader.ReadLine(); //MNIS PORT
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.MnisPort = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); //CAI ID;
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.CaiId = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); //MNIS PORT CHANGED
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.MnisPortChanged = Convert.ToBoolean(strOfstr);
                    str = strReader.ReadLine(); //BIND PORT
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.LocationServerPort = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); //BIND PORT CHANGED
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.BindPortChanged = Convert.ToBoolean(strOfstr);
                    str = strReader.ReadLine(); // INDIVIDUAL TEXT BOX, then INDIVIDUAL LIST RADIOS
                    // Save writes the text box before the list, as one self-closing element when
                    // it is empty, and leaves it out when it is null.
                    if (str.Contains("<IndividualTextBox"))
                    {
                        Instance.IndividualTextBox = str.EndsWith("/>") ? string.Empty : str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                        str = strReader.ReadLine(); // INDIVIDUAL LIST RADIOS
                    }
                    // The list tag and its closing tag sit at the first indent level, with no
                    // value on the line, so their last "<" is at index 2. A line with a value has
                    // its last "<" further right, which is how a missing list gets skipped here.
                    if (str.LastIndexOf("<") < 3) //AVAILABLE TAG
                    {
                        // An empty list is one self-closing element, which is its own closing tag.
                        str = str.EndsWith("/>") ? str : strReader.ReadLine(); //FIRST RADIO VALUE
                        Instance.IndividualListRadios = new ArrayList();
                        // Item lines are indented deeper and hold a value, so their last "<" is
                        // past index 5. The closing list tag, with its last "<" at index 2, ends
                        // the loop.
                        while (str.LastIndexOf("<") > 5)
                        {
                            strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                            // Items are added as Int32, as LoadSettings and the settings window add
                            // them; radio ids go up to 2^24-1.
                            Instance.IndividualListRadios.Add(Convert.ToInt32(strOfstr));
                            str = strReader.ReadLine(); //Radio value here
                        }
                        // After the closing list tag, the next line is taken as the measurement
                        // system.
                        str = strReader.ReadLine(); //MEASUREMENT SYSTEM
                    }

                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    // Only the exact text "METRIC" gives METRIC; anything else gives ENGLISH. The
                    // two format fields below work the same way.
                    if (strOfstr.Equals("METRIC"))
                    {
                        Instance.MeasurementSystem = MEASUREMENT_SYSTEM.METRIC;
                    }
                    else
                    {
                        Instance.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
                    }
                    str = strReader.ReadLine(); //MEASUREMENT SYSTEM CHANGED
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.MeasurementSystemChanged = Convert.ToBoolean(strOfstr);
                    str = strReader.ReadLine(); //LATLON FORMAT
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    if (strOfstr.Equals("SIGNAL"))
                    {
                        Instance.LatLonFormat = COORDINATE_FORMAT.SIGNAL;
                    }
                    else
                    {
                        Instance.LatLonFormat = COORDINATE_FORMAT.HEMISPHERE;
                    }
                    str = strReader.ReadLine(); //RADIO RANGE FORMAT 
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    if (strOfstr.Equals("INTERVAL"))
                    {
                        Instance.RadioRangeFormat = RADIO_RANGE_FORMAT.INTERVAL;
                    }
                    else
                    {
                        Instance.RadioRangeFormat = RADIO_RANGE_FORMAT.INDIVIDUAL;
                    }
                    // The two radio indexes are read as Int32. Most of the numeric fields after
                    // them go through ToUInt16, so a negative value or one above 65535 throws
                    // OverflowException.
                    str = strReader.ReadLine(); // FIRST RADIO INDEX
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.FirstRadioIndex = Convert.ToInt32(strOfstr);
                    str = strReader.ReadLine(); // LAST RADIO INDEX
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.LastRadioIndex = Convert.ToInt32(strOfstr);

                    // The time span fields fill the hour, minute and second properties in the
                    // order Save wrote them.
                    str = strReader.ReadLine(); // RECEIVING RSSI DURING HOURS
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiDuringHours = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RECEIVING RSSI DURING MINUTES
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiDuringMinutes = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RECEIVING RSSI DURING SECONDS
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiDuringSeconds = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RECEIVING RSSI EVERY HOURS
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiEveryHours = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RECEIVING RSSI EVERY MINUTES
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiEveryMinutes = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RECEIVING RSSI EVERY SECONDS
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ReceivingRssiEverySeconds = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // NUMBER CHOSEN RADIO
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.NumberChosenRadio = Convert.ToUInt16(strOfstr);
                    // The band bounds are read in file order: Range0, then each Begin and End
                    // pair, then Range4.
                    str = strReader.ReadLine(); // RANGE 0
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range0 = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // BEGIN RANGE 1
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range1Begin = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // END RANGE 1
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range1End = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // BEGIN RANGE 2
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range2Begin = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // END RANGE 2
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range2End = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // BEGIN RANGE 3
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range3Begin = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // END RANGE 3
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range3End = Convert.ToUInt16(strOfstr);
                    str = strReader.ReadLine(); // RANGE 4
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.Range4 = Convert.ToUInt16(strOfstr);
                    // The two flags below must be "True" or "False" for Convert.ToBoolean to
                    // accept them; anything else throws.
                    str = strReader.ReadLine(); // CONNECT PLUS
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.ConnectPlus = Convert.ToBoolean(strOfstr);
                    str = strReader.ReadLine(); // INDOOR SURVEY
                    strOfstr = str.Substring(str.IndexOf(">") + 1, str.LastIndexOf("<") - str.IndexOf(">") - 1);
                    Instance.IndoorSurvey = Convert.ToBoolean(strOfstr);
                    // This reads the line after IndoorSurvey and throws it away. The color strings
                    // are not read by this method.
                    str = strReader.ReadLine(); // END OPTIONS

                    fileStream.Close();
                    strReader.Close();

                }

            }
            catch (Exception ex)
            {
                // Errors are passed to the caller, so unlike Load, a bad file shows up as an
                // exception.
                throw ex;
            }
        }




    }
}
