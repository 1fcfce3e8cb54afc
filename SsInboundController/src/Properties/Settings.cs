namespace SsInboundController.Properties
{
    /// <summary>
    /// User settings behind Options.SaveSettings and Options.LoadSettings. The defaults are the
    /// Options DEFAULT_ values; the enums are kept as their names and the radio list as
    /// comma-separated ids.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by Synchronized so that access from several threads is
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A ushort, like CaiId and MnisPort, so a value above 65535 cannot be stored here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4001")]
        public ushort LocationServerPort
        {
            // The getters cast the stored object straight to the property type, so a changed
            // property type needs a default string that converts to the new type.
            get { return ((ushort)(this["LocationServerPort"])); }
            set { this["LocationServerPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BindPortChanged
        {
            get { return ((bool)(this["BindPortChanged"])); }
            set { this["BindPortChanged"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public ushort CaiId
        {
            get { return ((ushort)(this["CaiId"])); }
            set { this["CaiId"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ConnectPlus
        {
            get { return ((bool)(this["ConnectPlus"])); }
            set { this["ConnectPlus"] = value; }
        }

        /// <summary>
        /// The defaults give a first index of 1 and a last index of 2, so the first does not exceed
        /// the last out of the box.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int FirstRadioIndex
        {
            get { return ((int)(this["FirstRadioIndex"])); }
            set { this["FirstRadioIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IndividualTextBox
        {
            get { return ((string)(this["IndividualTextBox"])); }
            set { this["IndividualTextBox"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IndoorSurvey
        {
            get { return ((bool)(this["IndoorSurvey"])); }
            set { this["IndoorSurvey"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int LastRadioIndex
        {
            get { return ((int)(this["LastRadioIndex"])); }
            set { this["LastRadioIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MeasurementSystemChanged
        {
            get { return ((bool)(this["MeasurementSystemChanged"])); }
            set { this["MeasurementSystemChanged"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MnisIp
        {
            get { return ((string)(this["MnisIp"])); }
            set { this["MnisIp"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MnisIpChanged
        {
            get { return ((bool)(this["MnisIpChanged"])); }
            set { this["MnisIpChanged"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public ushort MnisPort
        {
            get { return ((ushort)(this["MnisPort"])); }
            set { this["MnisPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MnisPortChanged
        {
            get { return ((bool)(this["MnisPortChanged"])); }
            set { this["MnisPortChanged"] = value; }
        }

        /// <summary>
        /// Starts at 0, alongside an empty IndividualListRadios.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int NumberChosenRadio
        {
            get { return ((int)(this["NumberChosenRadio"])); }
            set { this["NumberChosenRadio"] = value; }
        }

        /// <summary>
        /// The five range defaults step down by 5 and share their edges: 115, 115 to 110, 110 to
        /// 105, 105 to 100, and 100. Each Begin repeats the previous End, so changing one bound
        /// breaks that shared edge unless its neighbour changes with it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("115")]
        public int Range0
        {
            get { return ((int)(this["Range0"])); }
            set { this["Range0"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("115")]
        public int Range1Begin
        {
            get { return ((int)(this["Range1Begin"])); }
            set { this["Range1Begin"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("110")]
        public int Range1End
        {
            get { return ((int)(this["Range1End"])); }
            set { this["Range1End"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("110")]
        public int Range2Begin
        {
            get { return ((int)(this["Range2Begin"])); }
            set { this["Range2Begin"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("105")]
        public int Range2End
        {
            get { return ((int)(this["Range2End"])); }
            set { this["Range2End"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("105")]
        public int Range3Begin
        {
            get { return ((int)(this["Range3Begin"])); }
            set { this["Range3Begin"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int Range3End
        {
            get { return ((int)(this["Range3End"])); }
            set { this["Range3End"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int Range4
        {
            get { return ((int)(this["Range4"])); }
            set { this["Range4"] = value; }
        }

        /// <summary>
        /// The receiving duration defaults to 0:10:00, which is 600 s, and the interval below
        /// defaults to 0:00:20; 600 / 20 gives 30 intervals in one run.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReceivingRssiDuringHours
        {
            get { return ((int)(this["ReceivingRssiDuringHours"])); }
            set { this["ReceivingRssiDuringHours"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ReceivingRssiDuringMinutes
        {
            get { return ((int)(this["ReceivingRssiDuringMinutes"])); }
            set { this["ReceivingRssiDuringMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReceivingRssiDuringSeconds
        {
            get { return ((int)(this["ReceivingRssiDuringSeconds"])); }
            set { this["ReceivingRssiDuringSeconds"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReceivingRssiEveryHours
        {
            get { return ((int)(this["ReceivingRssiEveryHours"])); }
            set { this["ReceivingRssiEveryHours"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReceivingRssiEveryMinutes
        {
            get { return ((int)(this["ReceivingRssiEveryMinutes"])); }
            set { this["ReceivingRssiEveryMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int ReceivingRssiEverySeconds
        {
            get { return ((int)(this["ReceivingRssiEverySeconds"])); }
            set { this["ReceivingRssiEverySeconds"] = value; }
        }

        /// <summary>
        /// This setting and the next two hold names as strings, so each default must spell a name
        /// exactly; renaming a member leaves saved strings with the old spelling.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SIGNAL")]
        public string LatLonFormat
        {
            get { return ((string)(this["LatLonFormat"])); }
            set { this["LatLonFormat"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("INTERVAL")]
        public string RadioRangeFormat
        {
            get { return ((string)(this["RadioRangeFormat"])); }
            set { this["RadioRangeFormat"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("METRIC")]
        public string MeasurementSystem
        {
            get { return ((string)(this["MeasurementSystem"])); }
            set { this["MeasurementSystem"] = value; }
        }

        /// <summary>
        /// Ids are separated by commas, so an id itself cannot contain a comma.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IndividualListRadios
        {
            get { return ((string)(this["IndividualListRadios"])); }
            set { this["IndividualListRadios"] = value; }
        }
    }
}
