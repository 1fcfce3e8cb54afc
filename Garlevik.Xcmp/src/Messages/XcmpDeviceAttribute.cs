using Garlevik.Xnl;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Byte-backed so each value fits the one-byte attribute field; the numbers are sparse, so
    /// casting an unlisted byte from a reply yields an unnamed value rather than failing.
    /// </summary>
    public enum XcmpDeviceAttribute : byte
    {
        /// <summary>
        /// Value 0 is also the default of this enum, so an unset attribute reads as device family.
        /// </summary>
        XcmpDeviceFamily = 0,               // byte array device family (sizeof(XcmpDeviceFamily) bytes)
        XcmpDeviceDisplay = 2,              // byte array device display attributes (sizeof(XcmpDeviceDisplay) bytes)
        XcmpDeviceSpeaker = 3,              // byte array device speaker type
        XcmpDeviceRFBand = 4,               // byte RFBand: numeric value indicating the frequency band supported by the device, if any.
        XcmpDeviceGpioCtrl = 5,             // byte array device GPIO properties
        XcmpDeviceRadioType = 7,            // byte RadioType: numeric value indicating the radio type
        XcmpDeviceKeypad = 9,               // byte array device keypad type
        XcmpDeviceChannelKnob = 13,         // byte ChannelKnob: numeric value indicating if device has a channel knob
        XcmpDeviceVirtualPersonalitySupport = 14 // byte VirtualPersSupport: numeric value indicating if device supports virtual personalities
    }

}
