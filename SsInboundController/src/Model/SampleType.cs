/*
 * Byte-valued, serializable tag recording how each collected sample was taken.
 */
using System;

namespace SsInboundController.Model
{
    [Serializable]
    public enum SampleType : byte
    {
        Site = 0x00,
        RSSI = 0x01,
        Triggered = 0x02,
        Immediate = 0x03
    }
}
