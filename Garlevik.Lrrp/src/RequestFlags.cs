using System;

namespace Garlevik.Lrrp
{
    /// <summary>
    /// What a location request asks for. The request builder writes an element for each
    /// LocationInclude flag and for IgnoreCongestion; the first four name what every report holds.
    /// </summary>
    [Flags]
    public enum RequestFlags
    {
        LATITUDE = 1,
        LONGITUDE = 2,
        TIME = 4,
        RADIO_FREQUENCY = 8,
        LocationIncludeHeading = 16,
        LocationIncludeSpeedDirection = 32,
        LocationIncludeDirection = 64,
        LocationIncludeAltitude = 128,
        IgnoreCongestion = 256,
        All = LATITUDE | LONGITUDE | TIME | RADIO_FREQUENCY | LocationIncludeHeading | LocationIncludeSpeedDirection
            | LocationIncludeDirection | LocationIncludeAltitude | IgnoreCongestion
    }
}
