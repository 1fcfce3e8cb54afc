// Stand-in for the MNIS server and the radios behind it (and for any radio answering LRRP):
// the radios' side of LRRP. It reads the MBXML requests the program builds and writes the
// reports and answers in the form the program's own parser (Garlevik.Lrrp.MbxmlParser) reads.
// Written from that parser; it is not the radios' code. Its types are internal, so each
// stand-in that compiles this file in keeps its own copy.
using System;
using System.Collections.Generic;

namespace LrrpStandIn
{
    /// <summary>
    /// A radio's position fix as its reports carry it.
    /// </summary>
    internal class LrrpFix
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Radius { get; set; }
        public double AltitudeAccuracy { get; set; }
        public byte Confidence { get; set; }
    }

    /// <summary>
    /// An MBXML request as the program sends it: document id, request id, and for a triggered
    /// request its interval in seconds.
    /// </summary>
    internal class MbxmlRequest
    {
        public byte DocumentId { get; private set; }
        public byte[] RequestId { get; private set; }
        public int Interval { get; private set; }

        /// <summary>
        /// Reads a request; null when the datagram is not one.
        /// </summary>
        public static MbxmlRequest Read(byte[] data)
        {
            try
            {
                int index = 0;
                ulong documentId = ReadUintvar(data, ref index);
                ulong length = ReadUintvar(data, ref index);
                int end = Math.Min(data.Length, index + (int)length);
                if (data[index++] != MbxmlEncoder.RequestIdElement)
                {
                    return null;
                }
                var request = new MbxmlRequest { DocumentId = (byte)documentId };
                int idLength = data[index++];
                request.RequestId = new byte[idLength];
                Array.Copy(data, index, request.RequestId, 0, idLength);
                index += idLength;
                while (index < end)
                {
                    switch (data[index++])
                    {
                        case 0x26:      // destination address (4 bytes)
                            index += 4;
                            break;
                        case 0x40:      // acknowledge parameter: size, then its bytes
                            index += 1 + data[index];
                            break;
                        case 0x31:      // periodic interval
                            request.Interval = (int)ReadUintvar(data, ref index);
                            break;
                        default:        // one-byte flags
                            break;
                    }
                }
                return request;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static ulong ReadUintvar(byte[] data, ref int index)
        {
            ulong value = 0;
            byte octet;
            do
            {
                octet = data[index++];
                value = (value << 7) | (uint)(octet & 0x7F);
            } while ((octet & 0x80) != 0);
            return value;
        }
    }

    /// <summary>
    /// Writes LRRP reports and answers. Each document is: document id, length of the rest, the
    /// request id element, then the elements.
    /// </summary>
    internal static class MbxmlEncoder
    {
        #region Document ids
        public const byte ImmediateRequest = 5;
        public const byte ImmediateReport = 7;
        public const byte TriggeredRequest = 9;
        public const byte TriggeredAnswer = 11;
        public const byte TriggeredReport = 13;
        public const byte TriggeredStop = 15;
        public const byte TriggeredStopAnswer = 17;
        #endregion

        #region Elements and results the parser reads
        public const byte RequestIdElement = 0x22;
        private const byte RssiElement = 1;
        private const byte InfoTimeElement = 52;
        private const byte ResultElement = 55;
        private const byte Circle3dElement = 85;
        private const byte ConfidenceElement = 101;

        /// <summary>The result the parser reads as "no GPS" (it must be followed by the RSSI).</summary>
        public const byte ResultNoLocation = 15;
        /// <summary>A triggered answer result the parser takes without error.</summary>
        public const byte ResultAccepted = 0;
        /// <summary>The one result the parser takes without error in a stop answer.</summary>
        public const byte ResultStopAnswered = 21;
        #endregion

        /// <summary>
        /// An immediate or triggered report: time, location (circle 3d with altitude), confidence
        /// and RSSI; without a fix, time, the "no location" result and RSSI.
        /// </summary>
        public static byte[] Report(byte documentId, byte[] requestId, LrrpFix fix, DateTime time, double rssiDbm)
        {
            var body = new List<byte>();
            body.Add(InfoTimeElement);
            body.AddRange(InfoTime(time));
            if (fix != null)
            {
                body.Add(Circle3dElement);
                body.AddRange(Latitude(fix.Latitude));
                body.AddRange(Longitude(fix.Longitude));
                body.AddRange(Ufloatvar(fix.Radius));
                body.AddRange(Sfloatvar(fix.Altitude));
                body.AddRange(Ufloatvar(fix.AltitudeAccuracy));
                body.Add(ConfidenceElement);
                body.Add(fix.Confidence);
            }
            else
            {
                body.Add(ResultElement);
                body.Add(ResultNoLocation);
            }
            body.Add(RssiElement);
            body.AddRange(Rssi(rssiDbm));
            return Document(documentId, requestId, body);
        }

        /// <summary>
        /// The answer to a triggered request or a stop: the request id and a result.
        /// </summary>
        public static byte[] Answer(byte documentId, byte[] requestId, byte result)
        {
            return Document(documentId, requestId, new List<byte> { ResultElement, result });
        }

        private static byte[] Document(byte documentId, byte[] requestId, List<byte> body)
        {
            var rest = new List<byte> { RequestIdElement, (byte)requestId.Length };
            rest.AddRange(requestId);
            rest.AddRange(body);
            var document = new List<byte>();
            document.AddRange(Uintvar((ulong)documentId));
            document.AddRange(Uintvar((ulong)rest.Count));
            document.AddRange(rest);
            return document.ToArray();
        }

        #region Fields
        /// <summary>
        /// 7 bits an octet, most significant first; every octet but the last has bit 7 set.
        /// </summary>
        public static byte[] Uintvar(ulong value)
        {
            var octets = new List<byte> { (byte)(value & 0x7F) };
            for (value >>= 7; value > 0; value >>= 7)
            {
                octets.Insert(0, (byte)(0x80 | (value & 0x7F)));
            }
            return octets.ToArray();
        }

        /// <summary>
        /// Integer part as a uintvar, then a two-octet fraction in 1/16384.
        /// </summary>
        private static byte[] Ufloatvar(double value)
        {
            long total = (long)Math.Round(Math.Abs(value) * 16384);
            var octets = new List<byte>(Uintvar((ulong)(total / 16384)));
            octets.AddRange(Fraction(total % 16384));
            return octets.ToArray();
        }

        /// <summary>
        /// Sign in bit 6 of the first octet, magnitude in its bits 5..0 and 7 bits of each
        /// following octet, then a two-octet fraction in 1/16384.
        /// </summary>
        private static byte[] Sfloatvar(double value)
        {
            long total = (long)Math.Round(Math.Abs(value) * 16384);
            long integer = total / 16384;
            var octets = new List<byte>();
            byte last = (byte)(integer & 0x7F);
            for (integer >>= 7; integer > 0; integer >>= 7)
            {
                octets.Insert(0, last);
                last = (byte)(integer & 0x7F);
            }
            if (last > 0x3F)
            {
                octets.Insert(0, last);
                last = 0;
            }
            octets.Insert(0, (byte)((value < 0 ? 0x40 : 0) | last));
            for (int i = 0; i < octets.Count - 1; i++)
            {
                octets[i] |= 0x80;
            }
            octets.AddRange(Fraction(total % 16384));
            return octets.ToArray();
        }

        private static byte[] Fraction(long fraction)
        {
            return new[] { (byte)(0x80 | (fraction >> 7)), (byte)(fraction & 0x7F) };
        }

        /// <summary>
        /// Sign in bit 31, magnitude in 90/2^31 degrees.
        /// </summary>
        private static byte[] Latitude(double latitude)
        {
            uint magnitude = (uint)Math.Min(int.MaxValue, Math.Round(Math.Abs(latitude) * Math.Pow(2, 31) / 90));
            if (latitude < 0)
            {
                magnitude |= 0x80000000;
            }
            return BigEndian(magnitude, 4);
        }

        /// <summary>
        /// Two's complement in 360/2^32 degrees.
        /// </summary>
        private static byte[] Longitude(double longitude)
        {
            double scaled = Math.Round(longitude * Math.Pow(2, 32) / 360);
            int value = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, scaled));
            return BigEndian((uint)value, 4);
        }

        /// <summary>
        /// Year (14 bits), month (4), day (5), hour (5), minute (6), second (6), in UTC.
        /// </summary>
        private static byte[] InfoTime(DateTime time)
        {
            time = time.ToUniversalTime();
            ulong bits = (uint)time.Year;
            bits = (bits << 4) | (uint)time.Month;
            bits = (bits << 5) | (uint)time.Day;
            bits = (bits << 5) | (uint)time.Hour;
            bits = (bits << 6) | (uint)time.Minute;
            bits = (bits << 6) | (uint)time.Second;
            return BigEndian(bits, 5);
        }

        /// <summary>
        /// The 24-byte RSSI element: type, reference type 1 (levels in dB below -56 dBm, whole dB
        /// in the high byte, 1/256 dB in the low byte), outbound level, attenuations, outbound
        /// data, inbound level, reference and MS coordinates (not carried: zero).
        /// </summary>
        private static byte[] Rssi(double rssiDbm)
        {
            long level = (long)Math.Round(Math.Max(0, -56 - rssiDbm) * 256);
            byte[] levelBytes = BigEndian((ulong)Math.Min(0xFFFF, level), 2);
            var element = new byte[24];
            element[0] = 0;
            element[1] = 1;
            Array.Copy(levelBytes, 0, element, 2, 2);
            Array.Copy(levelBytes, 0, element, 10, 2);
            return element;
        }

        private static byte[] BigEndian(ulong value, int count)
        {
            var bytes = new byte[count];
            for (int i = count - 1; i >= 0; i--, value >>= 8)
            {
                bytes[i] = (byte)(value & 0xFF);
            }
            return bytes;
        }
        #endregion
    }
}
