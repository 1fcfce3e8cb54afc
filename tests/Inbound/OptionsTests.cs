using System;
using System.Collections;
using System.IO;
using System.Linq;
using SsInboundController;
using SsInboundController.Model;
using Xunit;

namespace Tests.Inbound
{
    public class OptionsTests
    {
        /// <summary>
        /// Every value here passes Validate. The bands run 115, 115-110, 110-105, 105-100, 100,
        /// each beginning where the one before ends.
        /// </summary>
        internal static Options Valid()
        {
            return new Options
            {
                MnisIp = "127.0.0.1", MnisPort = 5000, CaiId = 127, LocationServerPort = 4001,
                FirstRadioIndex = 5, LastRadioIndex = 6, IndividualListRadios = new ArrayList { 5, 6 },
                ReceivingRssiDuringMinutes = 10, ReceivingRssiEverySeconds = 20, IndividualTextBox = "",
                Range0 = 115, Range1Begin = 115, Range1End = 110, Range2Begin = 110, Range2End = 105,
                Range3Begin = 105, Range3End = 100, Range4 = 100,
                Range0Color = Options.DEFAULT_VALUE_RANGE0, Range1Color = Options.DEFAULT_VALUE_RANGE1,
                Range2Color = Options.DEFAULT_VALUE_RANGE2, Range3Color = Options.DEFAULT_VALUE_RANGE3,
                Range4Color = Options.DEFAULT_VALUE_RANGE4
            };
        }

        [Theory]
        [InlineData("ip", "MNIS Host IP is invalid.")]
        [InlineData("every", "Intervals is invalid.")]
        [InlineData("during", "Receive RSSI During is invalid.")]
        [InlineData("bands", "RSSI Strength is invalid.")]
        [InlineData("interval", "Radio Range is invalid.")]
        [InlineData("individual", "Radio Range is invalid.")]
        [InlineData("cai", "CAI Network is invalid.")]
        public void EachBrokenRuleNamesItsField(string rule, string error)
        {
            Options options = Valid();
            // Validating first shows that the base is valid, so the throw comes from the one
            // change below.
            options.Validate();
            switch (rule)
            {
                case "ip": options.MnisIp = ""; break;
                // An Every of 30 s equal to a During of 30 s is refused.
                case "every": options.ReceivingRssiDuringMinutes = 0; options.ReceivingRssiDuringSeconds = 30; options.ReceivingRssiEverySeconds = 30; break;
                // A During of 0:00:15 is refused even with a shorter Every.
                case "during": options.ReceivingRssiDuringMinutes = 0; options.ReceivingRssiDuringSeconds = 15; options.ReceivingRssiEverySeconds = 5; break;
                // Range 2 then ends at 111 instead of 105 where range 3 begins, breaking the chain
                // of bands.
                case "bands": options.Range2End = 111; break;
                // A first index of 7 is above the last index of 6.
                case "interval": options.FirstRadioIndex = 7; break;
                case "individual": options.RadioRangeFormat = RADIO_RANGE_FORMAT.INDIVIDUAL; options.IndividualListRadios.Clear(); break;
                // 256 is refused where 127 passes.
                case "cai": options.CaiId = 256; break;
            }
            var ex = Assert.Throws<InvalidObjectException>(() => options.Validate());
            // The message is the field's text followed by CRLF.
            Assert.Equal(error + "\r\n", ex.Message);
        }

        [Fact]
        public void SettingsRoundTripThroughTheUserConfig()
        {
            Options saved = Options.Instance;
            // The current user settings are loaded so they can be saved back if the file already
            // existed.
            Options.LoadSettings();
            Options before = Options.Instance;
            // The settings provider picks the user.config path itself: find the file it writes.
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Func<string[]> configs = () => Directory.Exists(root) ? Directory.GetFiles(root, "user.config", SearchOption.AllDirectories) : new string[0];
            // The files listed before saving let the cleanup delete only a user.config this test
            // created.
            string[] existing = configs();
            string file = null;
            try
            {
                Options options = Valid();
                options.MnisPort = 5011;
                options.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
                options.LatLonFormat = COORDINATE_FORMAT.HEMISPHERE;
                options.RadioRangeFormat = RADIO_RANGE_FORMAT.INDIVIDUAL;
                options.IndoorSurvey = true;
                options.Range3End = 99;
                options.SaveSettings();
                // The newest user.config is taken to be the one just written.
                file = configs().OrderByDescending(File.GetLastWriteTimeUtc).First();
                // The individual list is stored as the text "5,6".
                Assert.Contains("5,6", File.ReadAllText(file));

                Options.LoadSettings();
                Options back = Options.Instance;
                Assert.Equal(new object[] { "127.0.0.1", (ushort)5011, (ushort)127, (ushort)4001, MEASUREMENT_SYSTEM.ENGLISH,
                        COORDINATE_FORMAT.HEMISPHERE, RADIO_RANGE_FORMAT.INDIVIDUAL, true, 99, 10, 20, "5,6" },
                    new object[] { back.MnisIp, back.MnisPort, back.CaiId, back.LocationServerPort, back.MeasurementSystem,
                        back.LatLonFormat, back.RadioRangeFormat, back.IndoorSurvey, back.Range3End,
                        back.ReceivingRssiDuringMinutes, back.ReceivingRssiEverySeconds, string.Join(",", back.IndividualListRadios.ToArray()) });
            }
            finally
            {
                // A file this test created is deleted along with its empty parent folders up to
                // LocalApplicationData. Otherwise the earlier settings are written back.
                if (file != null && !existing.Contains(file))
                {
                    File.Delete(file);
                    for (string dir = Path.GetDirectoryName(file); dir != root && !Directory.EnumerateFileSystemEntries(dir).Any(); dir = Path.GetDirectoryName(dir))
                    {
                        Directory.Delete(dir);
                    }
                }
                else
                {
                    before.SaveSettings();
                }
                Options.Instance = saved;
            }
        }

        [Fact]
        public void TheOptionsFileIsReadBackLineByLine()
        {
            Options saved = Options.Instance;
            // Save and Deserialize use Options.xml beside the executable.
            string file = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Options.xml");
            try
            {
                Options options = Valid();
                // 70000 is above the ushort range and must still come back unchanged.
                options.IndividualTextBox = "5,70000";
                options.IndividualListRadios = new ArrayList { 5, 70000 };
                options.LastRadioIndex = 70000;
                options.MeasurementSystem = MEASUREMENT_SYSTEM.ENGLISH;
                options.Range3End = 99;
                options.IndoorSurvey = true;
                options.Save();
                // A fresh instance means every value checked below must come from the file.
                Options.Instance = new Options();
                Options.Deserialize();
                Options back = Options.Instance;
                Assert.Equal(new object[] { "127.0.0.1", (ushort)5000, (ushort)4001, "5,70000", new ArrayList { 5, 70000 },
                        MEASUREMENT_SYSTEM.ENGLISH, 5, 70000, 10, 20, 99, true },
                    new object[] { back.MnisIp, back.MnisPort, back.LocationServerPort, back.IndividualTextBox, back.IndividualListRadios,
                        back.MeasurementSystem, back.FirstRadioIndex, back.LastRadioIndex, back.ReceivingRssiDuringMinutes,
                        back.ReceivingRssiEverySeconds, back.Range3End, back.IndoorSurvey });

                // An empty list and an empty text box are each written as one self-closing element.
                options.IndividualTextBox = "";
                options.IndividualListRadios.Clear();
                options.Save();
                Options.Deserialize();
                // back is still the instance from the first read, so these checks rely on
                // Deserialize filling the current Options.Instance in place rather than replacing
                // it.
                Assert.Equal(new object[] { "", new ArrayList(), MEASUREMENT_SYSTEM.ENGLISH, 99, true },
                    new object[] { back.IndividualTextBox, back.IndividualListRadios, back.MeasurementSystem, back.Range3End, back.IndoorSurvey });
            }
            finally
            {
                File.Delete(file);
                Options.Instance = saved;
            }
        }
    }
}
