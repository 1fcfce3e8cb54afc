/*
 * Keeps the beacon settings in one shared static Instance and copies them to and from the
 * application's Settings.Default store. LoadSettings must run before Instance is read, since
 * Instance starts out null. It replaces Instance with a new object filled from saved values or, on
 * any failure, from the DEFAULT_VALUE constants. SaveSettings writes the current object's values
 * back and persists them. Durations and intervals are held as separate hour, minute and second
 * fields.
 */
using System;
using System.Xml.Serialization;
namespace SiteSurveyBeacon
{
    [Serializable()]
    public class Options
    {
        /// <summary>
        /// Fallbacks used by LoadSettings; with these a run lasts 10 minutes and sends a beacon
        /// every 15 seconds.
        /// </summary>
        [XmlIgnore()]
        public const string DEFAULT_VALUE_RADIO_IP = "192.168.10.1";
        [XmlIgnore()]
        public const UInt16 DEFAULT_VALUE_BIND_SOURCE_PORT = 10000;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_CAI_GROUP_ID = 225;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_DESTINATION_PORT = 10000;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_TALKGROUP_ID = 1;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_DURATION_HOURS = 00;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_DURATION_MINUTES = 10;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_DURATION_SECONDS = 0;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_TIME_INTERVAL_HOURS = 00;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_TIME_INTERVAL_MINUTES = 00;
        [XmlIgnore()]
        public const Int32 DEFAULT_VALUE_TIME_INTERVAL_SECONDS = 15;

        public Options()
        {
        }


        /// <summary>
        /// Shared settings object, read by BeaconCommunication when it binds its socket.
        /// </summary>
        public static Options Instance { get; set; }

        public string RadioIP { get; set; }

        public UInt16 BindSourcePort { get; set; }

        public Int32 CAIGroupID { get; set; }

        public Int32 TalkgroupID { get; set; }

        public Int32 DestinationPort { get; set; }

        public Int32 DurationHours { get; set; }

        public Int32 DurationMinutes { get; set; }

        public Int32 DurationSeconds { get; set; }

        public Int32 TimeIntervalHours { get; set; }

        public Int32 TimeIntervalMinutes { get; set; }

        public Int32 TimeIntervalSeconds { get; set; }

        /// <summary>
        /// Copies every property into Settings.Default before a single Save call, so all values are
        /// persisted together.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Default.RadioIP = this.RadioIP;
            Settings.Default.BindSourcePort = this.BindSourcePort;
            Settings.Default.CAIGroupID = this.CAIGroupID;
            Settings.Default.DestinationPort = this.DestinationPort;
            Settings.Default.TalkgroupID = this.TalkgroupID;
            Settings.Default.DurationHours = this.DurationHours;
            Settings.Default.DurationMinutes = this.DurationMinutes;
            Settings.Default.DurationSeconds = this.DurationSeconds;
            Settings.Default.TimeIntervalHours = this.TimeIntervalHours;
            Settings.Default.TimeIntervalMinutes = this.TimeIntervalMinutes;
            Settings.Default.TimeIntervalSeconds = this.TimeIntervalSeconds;

            Settings.Default.Save();

        }

        /// <summary>
        /// Load saved settings from user settings or default values
        /// if settings not found on user data.
        /// </summary>
        public static void LoadSettings()
        {
            // A new object replaces any earlier Instance, so references still held to the old one
            // keep the old values.
            Instance = new Options();

            try
            {
                // An empty saved RadioIP is taken to mean nothing was saved and jumps to the
                // defaults. A null RadioIP ends there too, because Equals on null throws and the
                // catch takes any exception.
                if (Settings.Default.RadioIP.Equals(String.Empty))
                    throw new Exception();

                Instance.RadioIP = Settings.Default.RadioIP;
                Instance.BindSourcePort = Settings.Default.BindSourcePort;
                Instance.CAIGroupID = Settings.Default.CAIGroupID;
                Instance.DestinationPort = Settings.Default.DestinationPort;
                Instance.TalkgroupID = Settings.Default.TalkgroupID;
                Instance.DurationHours = Settings.Default.DurationHours;
                Instance.DurationMinutes = Settings.Default.DurationMinutes;
                Instance.DurationSeconds = Settings.Default.DurationSeconds;
                Instance.TimeIntervalHours = Settings.Default.TimeIntervalHours;
                Instance.TimeIntervalMinutes = Settings.Default.TimeIntervalMinutes;
                Instance.TimeIntervalSeconds = Settings.Default.TimeIntervalSeconds;
            }
            catch (Exception)
            {
                // Every field is reset here, so values copied before a failure are all
                // overwritten.
                Instance.RadioIP = DEFAULT_VALUE_RADIO_IP;
                Instance.BindSourcePort = DEFAULT_VALUE_DESTINATION_PORT;
                Instance.CAIGroupID = DEFAULT_VALUE_CAI_GROUP_ID;
                Instance.DestinationPort = DEFAULT_VALUE_DESTINATION_PORT;
                Instance.TalkgroupID = DEFAULT_VALUE_TALKGROUP_ID;
                Instance.DurationHours = DEFAULT_VALUE_DURATION_HOURS;
                Instance.DurationMinutes = DEFAULT_VALUE_DURATION_MINUTES;
                Instance.DurationSeconds = DEFAULT_VALUE_DURATION_SECONDS;
                Instance.TimeIntervalHours = DEFAULT_VALUE_TIME_INTERVAL_HOURS;
                Instance.TimeIntervalMinutes = DEFAULT_VALUE_TIME_INTERVAL_MINUTES;
                Instance.TimeIntervalSeconds = DEFAULT_VALUE_TIME_INTERVAL_SECONDS;
            }
        }
    }
}
