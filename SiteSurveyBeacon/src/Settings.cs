namespace SiteSurveyBeacon
{
    /// <summary>
    /// User settings behind Options. An empty RadioIP marks settings that were never saved.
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

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RadioIP
        {
            get { return ((string)(this["RadioIP"])); }
            set { this["RadioIP"] = value; }
        }

        /// <summary>
        /// A ushort, so only 0 to 65535 can be stored; the window's field narrows this to 1 to
        /// 65535.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public ushort BindSourcePort
        {
            get { return ((ushort)(this["BindSourcePort"])); }
            set { this["BindSourcePort"] = value; }
        }

        /// <summary>
        /// The default of 225 lies inside the 1 to 255 range the window accepts for the one-byte
        /// network ID.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("225")]
        public int CAIGroupID
        {
            get { return ((int)(this["CAIGroupID"])); }
            set { this["CAIGroupID"] = value; }
        }

        /// <summary>
        /// Kept as an int, although the window limits it to 1 to 65535, the same range as
        /// BindSourcePort.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int DestinationPort
        {
            get { return ((int)(this["DestinationPort"])); }
            set { this["DestinationPort"] = value; }
        }

        /// <summary>
        /// The default of 1 is the lowest talkgroup ID the window accepts; the highest is 0xFFFFFF,
        /// which is 16,777,215.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TalkgroupID
        {
            get { return ((int)(this["TalkgroupID"])); }
            set { this["TalkgroupID"] = value; }
        }

        /// <summary>
        /// Duration defaults to 0:10:00, ten minutes; the window caps hours at 23 and minutes and
        /// seconds at 59.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DurationHours
        {
            get { return ((int)(this["DurationHours"])); }
            set { this["DurationHours"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int DurationMinutes
        {
            get { return ((int)(this["DurationMinutes"])); }
            set { this["DurationMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DurationSeconds
        {
            get { return ((int)(this["DurationSeconds"])); }
            set { this["DurationSeconds"] = value; }
        }

        /// <summary>
        /// Interval defaults to 0:00:15. The window refuses to start unless the duration and the
        /// interval each reach at least one second.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TimeIntervalHours
        {
            get { return ((int)(this["TimeIntervalHours"])); }
            set { this["TimeIntervalHours"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TimeIntervalMinutes
        {
            get { return ((int)(this["TimeIntervalMinutes"])); }
            set { this["TimeIntervalMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int TimeIntervalSeconds
        {
            get { return ((int)(this["TimeIntervalSeconds"])); }
            set { this["TimeIntervalSeconds"] = value; }
        }
    }
}
