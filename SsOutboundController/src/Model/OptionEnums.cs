/*
 * Option choices for coordinate notation, measurement units and timestamp source.
 */
namespace SsOutboundController.Model
{
    public enum COORDINATE_FORMAT { SIGNAL, HEMISPHERE };
    public enum MEASUREMENT_SYSTEM { METRIC, ENGLISH };
    public enum TIMESTAMP_FROM { COMPUTER, GPS };
}
