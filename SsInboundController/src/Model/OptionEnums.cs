using System;

namespace SsInboundController.Model
{
    /// <summary>
    ///  value for the Coordinate Format can be seleceted Sign(0) or Hemisphere(1)
    /// </summary>
    public enum COORDINATE_FORMAT{
        /// <summary>
        /// The zero value, so a default field holds this format.
        /// </summary>
        SIGNAL,
        HEMISPHERE
    };

    /**
     * value for the Measurement System can be seleceted Metric(0) or English(1)
     * */
    public enum MEASUREMENT_SYSTEM{
        /// <summary>
        /// The zero value and the default.
        /// </summary>
        METRIC,
        ENGLISH
    };

    /// <summary>
    /// Radios Request Range
    /// </summary>
    public enum RADIO_RANGE_FORMAT{
        /// <summary>
        /// The zero value and the default.
        /// </summary>
        INTERVAL,
        INDIVIDUAL
    };
}
