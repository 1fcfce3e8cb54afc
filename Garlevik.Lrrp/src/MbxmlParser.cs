/*
 * Builds binary location-request PDUs (immediate, triggered and triggered-stop) and parses the
 * binary reports and answers that come back. Each request is written first as a hex string. A
 * `{0}` placeholder holds the place of the size byte, which is filled in once the optional
 * parameters have been counted, and the string is then turned into bytes. Parsing reads a leading
 * uintvar document id and hands the buffer to one of four parsers. The report parsers walk
 * one-byte element tokens, and each decoder returns the index just past what it consumed. The
 * shared `IsConnectPlus` flag is set by the immediate-request builder and read by the
 * immediate-report parser, so a Connect Plus request must be built before its reply is parsed.
 */
using System;
using System.Net;
using System.Text;
using Garlevik.Lrrp.Exceptions;
using Garlevik.Lrrp.Helpers;
using Garlevik.Lrrp.Model;

namespace Garlevik.Lrrp
{
    internal class MbxmlParser
    {
        /// <summary>
        /// Created on the first read of `Instance` and reused afterwards, so `IsConnectPlus` is
        /// shared by every caller.
        /// </summary>
        private static MbxmlParser _instance;
        /// <summary>
        /// Written by `GetBinarySendImmediateRequest` on its non-CSBK path only. It is read when an
        /// immediate report is parsed, to decide whether an IPv4 element may follow the request id.
        /// </summary>
        private bool _isConnectPlus;

        public static MbxmlParser Instance => _instance ?? (_instance = new MbxmlParser());

        public bool IsConnectPlus { get { return _isConnectPlus; } set { _isConnectPlus = value; } }

        private MbxmlParser() { }

        /// <summary>
        /// The document id is read at offset 0 without advancing, because each parser reads it
        /// again itself. Ids other than 7, 11, 13 and 17 leave the result null.
        /// </summary>
        public LrrpReport Parse(byte[] mbxml)
        {
            LrrpReport lrrpReport = null;
            uint index = 0;
            ulong documentId = 0;
            Util.UintvarToUint(mbxml, index, out documentId);

            switch (documentId)
            {
                case 7:
                    lrrpReport = ParseImmediateReportMessageNoTable(mbxml);
                    break;
                case 11:
                    lrrpReport = ParseAnswerReportMessageNoTable(mbxml);
                    break;
                case 13:
                    lrrpReport = ParseTriggeredReportMessageNoTable(mbxml);
                    break;
                case 17:
                    lrrpReport = ParseTriggeredStopAnswerMessageNoTable(mbxml);
                    break;
            }

            return lrrpReport;
        }


        /// <summary>
        /// Splits a dotted IPv4 string and packs the second, third and fourth octets into a 24-bit
        /// number; the first octet is ignored. Fewer than four parts throws
        /// `IndexOutOfRangeException`, and a non-numeric part throws `FormatException`.
        /// </summary>
        public uint GetRadioID(string ip)
        {
            var radioId = 0;
            var splitedIp = ip.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            radioId = radioId + int.Parse(splitedIp[3]) + (int.Parse(splitedIp[2]) * 256) + (int.Parse(splitedIp[1]) * 65536);
            return (uint)radioId;
        }

        /// <summary>
        /// CSBK or plain immediate request with no destination IP; it also clears `IsConnectPlus`
        /// when `csbk` is false.
        /// </summary>
        public byte[] GetBinarySendImmediateRequest(RequestFlags flags, string requestID, bool csbk)
        {
            return GetBinarySendImmediateRequest(flags, requestID, csbk, false, null);
        }
        /// <summary>
        /// `csbk` is forced to false here, so the Connect Plus request always takes the non-CSBK
        /// branch that writes the destination IP.
        /// </summary>
        public byte[] GetBinarySendImmediateRequestConnectPlus(RequestFlags flags, string requestID, IPAddress destinationIp)
        {
            return GetBinarySendImmediateRequest(flags, requestID, false, true, destinationIp);
        }
        /// <summary>
        /// The size byte counts every byte after itself. The starting counts assume `requestID` is
        /// 3 bytes (6 hex digits) after "03" and 4 bytes (8 hex digits) after "04". A `requestID`
        /// of a different length, with an odd digit count or with non-hex characters, gives a wrong
        /// size, or makes the final byte conversion throw.
        /// </summary>
        public byte[] GetBinarySendImmediateRequest(RequestFlags flags, string requestID, bool csbk, bool isConnectPlus, IPAddress destinationIp)
        {
            var requestPduSize = 0;
            var sb = new StringBuilder();
            // `PadLeft` keeps single-digit values to two hex characters, so "05" is written. Every
            // constant above 15 already prints as two digits.
            sb.Append(Convert.ToString(5, 16).PadLeft(2, '0'));
            sb.Append("{0}");   // TOTAL PDU SIZE
            sb.Append(Convert.ToString(34, 16).PadLeft(2, '0'));
            if (csbk)
            {
                sb.Append("03");    // Inst_Req_CSBK
                sb.Append(requestID);
                // The 5 covers byte 0x22, the "03" byte and the three `requestID` bytes. Example:
                // with no flags the size is 5 + 3 = 8, and the whole PDU is 10 bytes.
                requestPduSize += 5;
                if ((flags & RequestFlags.IgnoreCongestion) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(98, 16));   //IGNORE_CONGESTION_FLAG
                }
                requestPduSize += 1;
                sb.Append(Convert.ToString(64, 16));   // ACK_REQ_PARM
                requestPduSize += 1;
                sb.Append("01");    // PARM_SIZE
                requestPduSize += 1;
                sb.Append(Convert.ToString(65, 16));   // ACK_WAIT_TIMER_STANDARD
            }
            else
            {
                sb.Append("04");    // Inst_Req
                sb.Append(requestID);
                // The 6 covers byte 0x22, the "04" byte and the four `requestID` bytes.
                requestPduSize += 6;
                if (isConnectPlus)
                {
                    IsConnectPlus = true;
                    sb.Append(Convert.ToString(38, 16).PadLeft(2, '0'));
                    sb.Append(GetIpHexString(destinationIp));
                    // One element byte plus four address bytes. This assumes an IPv4 address,
                    // since an IPv6 address writes 16 bytes but is still counted as 4. A null
                    // `destinationIp` throws inside `GetIpHexString`.
                    requestPduSize += 5;
                }
                else
                {
                    IsConnectPlus = false;
                }
                // Each optional parameter adds exactly one byte to the size, and the parameters
                // are written in the order checked here.
                if ((flags & RequestFlags.LocationIncludeHeading) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(81, 16));   //Location_Include_Heading
                }
                if ((flags & RequestFlags.LocationIncludeSpeedDirection) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(102, 16));  //Location_Include_Speed_Direction
                }
                if ((flags & RequestFlags.LocationIncludeDirection) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(97, 16));  //Location_Include_Direction
                }
                if ((flags & RequestFlags.IgnoreCongestion) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(98, 16));   //IGNORE_CONGESTION_FLAG
                }
                if ((flags & RequestFlags.LocationIncludeAltitude) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(100, 16));  //Location_Include_Altitude
                }
            }

            // The size is the number of bytes after the size byte. The largest count either branch
            // can reach is 16, so it always fits in two hex digits.
            var requestStr = string.Format(sb.ToString(), requestPduSize.ToString("X").PadLeft(2, '0'));

            // Each pair of hex characters becomes one byte; `"05" + size + "22"...` becomes 0x05,
            // size, 0x22 and so on.
            var result = new byte[requestStr.Length / 2];
            for (var i = 0; i < requestStr.Length; i += 2)
            {
                result[i / 2] = Convert.ToByte(requestStr.Substring(i, 2), 16);
            }

            return result;
        }

        /// <summary>
        /// Converts the IP address to hex digits
        /// </summary>
        public string GetIpHexString(IPAddress ip)
        {
            var sb = new StringBuilder();
            foreach (var b in ip.GetAddressBytes())
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        /// <summary>
        /// Same layout as the immediate request but with leading byte 0x09, and it always writes
        /// "04" plus a 4-byte `requestID`. The CSBK branch adds acknowledgement parameters in place
        /// of the location flags. The interval element is always appended last.
        /// </summary>
        public byte[] GetBinarySendTriggeredRequest(int interval, RequestFlags flags, string requestID, bool csbk)
        {
            uint intervalUint;
            var requestPduSize = 0;
            var sb = new StringBuilder();
            sb.Append(Convert.ToString(9, 16).PadLeft(2, '0'));
            sb.Append("{0}");   // TOTAL PDU SIZE
            sb.Append(Convert.ToString(34, 16).PadLeft(2, '0'));
            sb.Append("04");    // Inst_Req
            sb.Append(requestID);
            // The 9 covers 0x22, "04", four id bytes, the two interval tokens (0x34, 0x31) and one
            // interval byte. Any extra interval bytes are added after encoding.
            requestPduSize += 9;
            if (csbk)
            {
                if ((flags & RequestFlags.IgnoreCongestion) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(98, 16));   //IGNORE_CONGESTION_FLAG
                }
                requestPduSize += 1;
                sb.Append(Convert.ToString(64, 16));   // ACK_REQ_PARM
                requestPduSize += 1;
                sb.Append(Convert.ToString(1, 16).PadLeft(2, '0'));    // PARM_SIZE
                requestPduSize += 1;
                sb.Append(Convert.ToString(65, 16));   // ACK_WAIT_TIMER_STANDARD

            }
            else
            {
                if ((flags & RequestFlags.LocationIncludeHeading) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(81, 16));   //Location_Include_Heading
                }
                if ((flags & RequestFlags.LocationIncludeSpeedDirection) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(102, 16));  //Location_Include_Speed_Direction
                }
                if ((flags & RequestFlags.LocationIncludeDirection) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(97, 16));  //Location_Include_Direction
                }
                if ((flags & RequestFlags.IgnoreCongestion) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(98, 16));   //IGNORE_CONGESTION_FLAG
                }
                if ((flags & RequestFlags.LocationIncludeAltitude) > 0)
                {
                    requestPduSize += 1;
                    sb.Append(Convert.ToString(100, 16));  //Location_Include_Altitude
                }
            }
            sb.Append(Convert.ToString(52, 16));   // NewType_Periodic_Location_Request
            sb.Append(Convert.ToString(49, 16));   // PERIODIC_INTERVAL_INFO
            // The interval is encoded by `Util.UintToUintvar` and written with at least two hex
            // digits. A negative `interval` is cast to a large unsigned value first.
            intervalUint = Util.UintToUintvar((uint)interval);
            sb.Append(intervalUint.ToString("X2"));
            // Adds one byte to the size for each encoded byte beyond the first. Example: if the
            // encoding prints as four hex digits, the size grows by 4/2 - 1 = 1.
            requestPduSize += intervalUint.ToString("X2").Length / 2 - 1;

            var requestStr = string.Format(sb.ToString(), requestPduSize.ToString("X").PadLeft(2, '0'));

            var result = new byte[requestStr.Length / 2];
            for (var i = 0; i < requestStr.Length; i += 2)
            {
                result[i / 2] = Convert.ToByte(requestStr.Substring(i, 2), 16);
            }

            return result;
        }

        /// <summary>
        /// Stop request: leading byte 0x0F, then 0x22, "04" and the `requestID`. The size is fixed
        /// at 6, which matches only an 8-hex-digit `requestID`.
        /// </summary>
        public byte[] GetBinarySendTriggeredStop(string requestID)
        {
            var requestPduSize = 6;
            var sb = new StringBuilder();
            sb.Append(Convert.ToString(15, 16).PadLeft(2, '0'));
            sb.Append("{0}");   // TOTAL PDU SIZE
            sb.Append(Convert.ToString(34, 16).PadLeft(2, '0'));
            sb.Append("04");    // Inst_Req
            sb.Append(requestID);
            var requestStr = string.Format(sb.ToString(), requestPduSize.ToString("X").PadLeft(2, '0'));

            var result = new byte[requestStr.Length / 2];
            for (var i = 0; i < requestStr.Length; i += 2)
            {
                result[i / 2] = Convert.ToByte(requestStr.Substring(i, 2), 16);
            }

            return result;
        }

        /// <summary>
        /// Returns null only for a null buffer. Otherwise it returns a report filled in from
        /// whichever element tokens appear, with any unset fields left at their defaults.
        /// </summary>
        private LrrpReport ParseImmediateReportMessageNoTable(byte[] mbxml)
        {
            LrrpImmediateReport immediateReport = null;

            if (mbxml != null)
            {
                immediateReport = new LrrpImmediateReport();
                uint index = 0;
                ulong token = 0;
                ulong subtype = 0;
                ulong dataLength = 0;
                // Each `Util.UintvarToUint` call returns how many bytes it consumed, and that
                // count is added to `index`.
                index += Util.UintvarToUint(mbxml, index, out token);
                immediateReport.DocumentId = token;
                index += Util.UintvarToUint(mbxml, index, out dataLength); //now data start
                // The decoded length is discarded. Since the loop below runs while `index <
                // dataLength + 2`, it always scans to the end of the buffer.
                dataLength = (ulong)mbxml.Length - 2; //mbxml even contain WSP header of data length 2byte
                token = 0;
                index += Util.UintvarToUint(mbxml, index, out token);
                // When token 34 is present, a length byte follows and then that many request-id
                // bytes, read big-endian. Example: 04 00 00 01 02 gives `RequestID` 258. Without
                // token 34, element parsing starts right after that token.
                if (token == 34)//if it is a reported document
                {
                    var requestIdLength = mbxml[index++];
                    immediateReport.RequestID = 0;
                    for (var i = 0; i < requestIdLength; i++)
                    {
                        immediateReport.RequestID <<= 8;
                        immediateReport.RequestID |= mbxml[index];
                        index++;
                    }
                }

                // Applies only when the last immediate request built was a Connect Plus request.
                if (IsConnectPlus == true)
                {
                    // Peeks at the byte without consuming it. Only element 38 is consumed,
                    // together with its four address bytes.
                    subtype = mbxml[index];
                    if (subtype == 38)
                    {
                        index++;
                        var ipv4Address = new byte[4];
                        Array.Copy(mbxml, index, ipv4Address, 0, 4);
                        immediateReport.IPV4Address = ipv4Address;
                        index += 4;
                    }
                    // Reaching the end of the buffer here, with no elements after the request id
                    // or IP, is rejected with code -492.
                    if (index >= dataLength + 2)
                    {
                        throw new MbXmlParserException(-492);
                    }
                }

                while (index < dataLength + 2)
                {
                    // Each element begins with a one-byte token. A token with no case below
                    // consumes only its own byte, so any payload it carries is then scanned as
                    // further tokens.
                    subtype = mbxml[index++];
                    switch (subtype)
                    {
                        #region element tokens
                        case 1:         // Rssi Report Type
                            index = DecodeRssiReport(mbxml, immediateReport, index);
                            break;
                        case 52:        // Info_Time_Type
                            index = DecodeInfoTime(mbxml, immediateReport, index);
                            break;
                        // A result byte of 15 clears `GPSPresence`. The uintvar result is read
                        // into `subtype`, and the byte after it must be 1. Any other value, or
                        // running past the buffer end, ends parsing with `NoUnitLocation`.
                        case 55:        // Result
                            {
                                if (mbxml[index] == 15)
                                {
                                    immediateReport.GPSPresence = false;
                                }
                                index += Util.UintvarToUint(mbxml, index, out subtype);
                                // The catch turns both the explicit throw and an
                                // `IndexOutOfRangeException` into the same `NoUnitLocation` error.
                                try
                                {
                                    if (mbxml[index] != 1)
                                    {
                                        throw new MbXmlParserException((int)Constants.ErrorType.NoUnitLocation);
                                    }
                                }
                                catch (Exception)
                                {
                                    throw new MbXmlParserException((int)Constants.ErrorType.NoUnitLocation);
                                }
                            }
                            break;
                        // Either congestion token aborts the whole parse with -488. Nothing
                        // decoded so far is returned.
                        case 56:        // Congestion Delay 
                        case 57:
                            {
                                throw new MbXmlParserException(-488);   // ERR_MBXML_PARSER_DELAYCONGESTION  
                            }
                        case 81:        // Circle 2d Type
                            index = DecodeCircle2d(mbxml, immediateReport, index);
                            break;
                        case 84:        // Circle 3d with Altitude Sfloat Type
                            index = DecodeCircle3d(mbxml, immediateReport, index);
                            break;
                        case 85:        // Circle 3d with Altitude Ufloat Type
                            index = DecodeCircle3dWithAccuracy(mbxml, immediateReport, index);
                            break;
                        // Confidence is a single raw byte.
                        case 101:       // Confidences
                            {
                                var confidence = mbxml[index++];
                                immediateReport.LevelOfConfidence = confidence;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                        #endregion
                    }
                }
                // A report with no time element is stamped with the local time at parse time.
                if (immediateReport.InfoTime == default(DateTime))
                    immediateReport.InfoTime = DateTime.Now;
            }

            return immediateReport;
        }

        /// <summary>
        /// Layout: a 3D circle (latitude, longitude, radius, altitude), then an unsigned float for
        /// altitude accuracy.
        /// </summary>
        private uint DecodeCircle3dWithAccuracy(byte[] mbxml, LrrpImmediateReport immediateReport, uint index)
        {
            index = DecodeCircle3d(mbxml, immediateReport, index);

            float valueOut = 0;
            index += Util.UfloatvarToFloat(mbxml, index, out valueOut);
            immediateReport.AltitudeAccurancy = valueOut;
            immediateReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Layout: a 2D circle, then a signed float for altitude.
        /// </summary>
        private uint DecodeCircle3d(byte[] mbxml, LrrpImmediateReport immediateReport, uint index)
        {
            index = DecodeCircle2d(mbxml, immediateReport, index);

            float valueOut = 0;
            index += Util.SfloatvarToFloat(mbxml, index, out valueOut);
            immediateReport.Altitude = valueOut;
            immediateReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Reads 4 latitude bytes, 4 longitude bytes, then an unsigned-float radius. Latitude is
        /// sign-and-magnitude: the sign comes from the first byte's top position, and the magnitude
        /// is scaled by 90/2^31.
        /// </summary>
        private uint DecodeCircle2d(byte[] mbxml, LrrpImmediateReport immediateReport, uint index)
        {
            long messageLat = 0;
            long messageLon = 0;
            bool isSign = false;

            #region message lat decode
            // The first byte gives the sign flag and the high magnitude part. The next three bytes
            // are shifted in big-endian.
            for (var i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    messageLat += Util.BitField(mbxml[index], 6, 0);
                    isSign = Util.BitField(mbxml[index], 7, 7) == 1;
                }
                else
                {
                    messageLat <<= 8;
                    messageLat |= mbxml[index];
                }
                index++;
            }
            if (isSign == true)
            {
                messageLat *= -1;
            }

            isSign = false;
            // Longitude is read as an unsigned big-endian 32-bit value, and its top bit is noted
            // as the sign.
            for (var i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    isSign = mbxml[index] >= 128;
                }
                messageLon <<= 8;
                messageLon |= mbxml[index];
                index++;
            }

            // `BitConverter.GetBytes(long)` on a little-endian machine puts the low four bytes
            // first, so `templon` is the value read as a signed 32-bit integer. `~templon + 1`
            // negates it, giving the magnitude.
            var templon = BitConverter.ToInt32(BitConverter.GetBytes(messageLon), 0);
            messageLon = isSign ? (~templon + 1L) : messageLon;
            #endregion message lat decode

            // Example longitude C0 00 00 00: 0xC0000000 reads as -1073741824, whose magnitude
            // 1073741824 * 360/2^32 = 90. The sign flag then makes it -90.
            immediateReport.Latitude = (double)messageLat * 90 / (Math.Pow(2, 31));
            immediateReport.Longitude = (double)messageLon * 360 / (Math.Pow(2, 32));

            if (isSign == true)
                immediateReport.Longitude *= -1;

            // The radius is read only after the full 8 coordinate bytes. The returned index points
            // past the radius.
            float radius = 0;
            index += Util.UfloatvarToFloat(mbxml, index, out radius);

            immediateReport.Radius = radius;
            immediateReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Unpacks 5 bytes (40 bits) holding year (14 bits), month (4), day (5), hour (5), minute
        /// (6) and second (6), in that order, big-endian.
        /// </summary>
        private uint DecodeInfoTime(byte[] mbxml, LrrpImmediateReport immediateReport, uint index)
        {
            #region message year,month,day,hour,min,sec decode
            // Example of the last byte: 0xAD gives second 173 & 63 = 45 and contributes 173/64 = 2
            // as the minute's low two bits.
            var year = (mbxml[index] * 256 + mbxml[(index) + 1]) / 4;
            var month = (((mbxml[(index) + 1] & 3) * 4) + mbxml[(index) + 2] / 64);
            var day = (mbxml[(index) + 2] / 2) & 31;
            var hour = ((mbxml[(index) + 2] & 1) * 16) + mbxml[(index) + 3] / 16;
            var min = ((mbxml[(index) + 3] & 15) * 4) + (mbxml[(index) + 4] / 64);
            var second = mbxml[(index) + 4] & 63;
            #endregion message year,month,day,hour,min,sec decode
            index += 5;
            // Out-of-range fields, such as month 0 or day 0, make the `DateTime` constructor throw
            // `ArgumentOutOfRangeException`.
            immediateReport.InfoTime = new DateTime(year, month, day, hour, min, second);
            immediateReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Reads a fixed 24-byte block after the token. The layout is: type, referred type, a
        /// 2-byte outbound level, attenuation, additional attenuation, 4 raw outbound bytes, a
        /// 2-byte inbound level, then 2/4/2/4 bytes of reference long, reference lat, MS long and
        /// MS lat.
        /// </summary>
        private uint DecodeRssiReport(byte[] mbxml, LrrpImmediateReport immediateReport, uint index)
        {
            #region message type decode
            var type = mbxml[index];
            var refferedType = mbxml[index + 1];
            #endregion message type decode

            #region outboundleveldata
            // Multi-byte fields are big-endian. They are reversed before `BitConverter` reads
            // them, which assumes a little-endian machine.
            var outBoundLevelInDBm = new byte[2];
            Array.Copy(mbxml, index + 2, outBoundLevelInDBm, 0, 2);
            Array.Reverse(outBoundLevelInDBm);
            var outBoundLevel = BitConverter.ToUInt16(outBoundLevelInDBm, 0);
            var totalOutBoundLevel = 0;
            // The high byte is whole units and the low byte is 1/256 fractions. `(frac*1000 +
            // 128000) / 256000` is 1 when `frac` >= 128 and 0 otherwise, which rounds to the
            // nearest whole unit. Example: 0x0A80 gives 10 + 1 = 11, so referred type 1 yields -56
            // - 11 = -67. Other referred types leave the level 0.
            if (refferedType == 1)
            {
                totalOutBoundLevel = -56 - ((outBoundLevel >> 8) + (((outBoundLevel & 0xFF) * 1000 + 128000) / 256000));
            }
            else if (refferedType == 2)
            {
                totalOutBoundLevel = (outBoundLevel >> 8) + (((outBoundLevel & 0xFF) * 1000 + 128000) / 256000);
            }
            #endregion outboundleveldata

            var attenuation = mbxml[index + 4];
            var additionalAttenuation = mbxml[index + 5];
            var outBoundData = new byte[4];
            Array.Copy(mbxml, index + 6, outBoundData, 0, 4);

            #region inboundleveldata
            var inBoundLevelInDBm = new byte[2];
            Array.Copy(mbxml, index + 10, inBoundLevelInDBm, 0, 2);
            Array.Reverse(inBoundLevelInDBm);
            var inboundLevel = BitConverter.ToUInt16(inBoundLevelInDBm, 0);
            #endregion inboundleveldata

            #region Reference Long
            var refferedLongBytes = new byte[2];
            Array.Copy(mbxml, index + 12, refferedLongBytes, 0, 2);
            Array.Reverse(refferedLongBytes);
            var refferedlong = BitConverter.ToUInt16(refferedLongBytes, 0);
            #endregion Reference Long

            #region Reference Lat
            var refferedLatBytes = new byte[4];
            Array.Copy(mbxml, index + 14, refferedLatBytes, 0, 4);
            Array.Reverse(refferedLatBytes);
            // The cast keeps the bit pattern, so a set top bit gives a negative value.
            var refferedlat = (int)BitConverter.ToUInt32(refferedLatBytes, 0);
            #endregion Reference Lat

            #region MS Long
            var msLongBytes = new byte[2];
            Array.Copy(mbxml, index + 18, msLongBytes, 0, 2);
            Array.Reverse(msLongBytes);
            var mslong = BitConverter.ToUInt16(msLongBytes, 0);
            #endregion MS Long

            #region MS Lat
            var msLatBytes = new byte[4];
            Array.Copy(mbxml, index + 20, msLatBytes, 0, 4);
            Array.Reverse(msLatBytes);
            var mslat = (int)BitConverter.ToUInt32(msLatBytes, 0);
            #endregion MS Lat

            // The index always advances by the full 24 bytes, even when the referred type matches
            // neither case.
            index += 24;
            immediateReport.InboundRssi = new RssiReport(type, refferedType, totalOutBoundLevel, attenuation, additionalAttenuation, outBoundData, inboundLevel, refferedlong, refferedlat, mslong, mslat);
            return index;
        }

        /// <summary>
        /// Same decoding as the `LrrpImmediateReport` overload, but writes into a triggered report.
        /// </summary>
        private uint DecodeCircle3dWithAccuracy(byte[] mbxml, LrrpTriggeredReport TriggeredReport, uint index)
        {
            index = DecodeCircle3d(mbxml, TriggeredReport, index);

            float valueOut = 0;
            index += Util.UfloatvarToFloat(mbxml, index, out valueOut);
            TriggeredReport.AltitudeAccurancy = valueOut;
            TriggeredReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Same decoding as the `LrrpImmediateReport` overload of `DecodeCircle3d`, writing the
        /// altitude into the triggered report.
        /// </summary>
        private uint DecodeCircle3d(byte[] mbxml, LrrpTriggeredReport TriggeredReport, uint index)
        {
            index = DecodeCircle2d(mbxml, TriggeredReport, index);

            float valueOut = 0;
            index += Util.SfloatvarToFloat(mbxml, index, out valueOut);
            TriggeredReport.Altitude = valueOut;
            TriggeredReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Identical coordinate decoding to the immediate overload: sign-and-magnitude latitude
        /// scaled by 90/2^31, and signed longitude scaled by 360/2^32.
        /// </summary>
        private uint DecodeCircle2d(byte[] mbxml, LrrpTriggeredReport TriggeredReport, uint index)
        {
            long messageLat = 0;
            long messageLon = 0;
            bool isSign = false;

            #region message lat decode
            for (var i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    messageLat += Util.BitField(mbxml[index], 6, 0);
                    isSign = Util.BitField(mbxml[index], 7, 7) == 1;
                }
                else
                {
                    messageLat <<= 8;
                    messageLat |= mbxml[index];
                }
                index++;
            }
            if (isSign == true)
            {
                messageLat *= -1;
            }

            isSign = false;
            for (var i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    isSign = mbxml[index] >= 128;
                }
                messageLon <<= 8;
                messageLon |= mbxml[index];
                index++;
            }

            // Same little-endian reinterpretation as the immediate overload, used to find the
            // longitude's magnitude when its top bit is set.
            var templon = BitConverter.ToInt32(BitConverter.GetBytes(messageLon), 0);
            messageLon = isSign ? (~templon + 1L) : messageLon;
            #endregion message lat decode

            TriggeredReport.Latitude = (double)messageLat * 90 / (Math.Pow(2, 31));
            TriggeredReport.Longitude = (double)messageLon * 360 / (Math.Pow(2, 32));

            if (isSign == true)
                TriggeredReport.Longitude *= -1;

            float radius = 0;
            index += Util.UfloatvarToFloat(mbxml, index, out radius);

            TriggeredReport.Radius = radius;
            TriggeredReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Same 40-bit time layout as the immediate overload.
        /// </summary>
        private uint DecodeInfoTime(byte[] mbxml, LrrpTriggeredReport TriggeredReport, uint index)
        {
            #region message year,month,day,hour,min,sec decode
            var year = ((mbxml[index] * 256 + mbxml[(index) + 1]) / 4);
            var month = (((mbxml[(index) + 1] & 3) * 4) + mbxml[(index) + 2] / 64);
            var day = (mbxml[(index) + 2] / 2) & 31;
            var hour = ((mbxml[(index) + 2] & 1) * 16) + mbxml[(index) + 3] / 16;
            var min = ((mbxml[(index) + 3] & 15) * 4) + (mbxml[(index) + 4] / 64);
            var second = mbxml[(index) + 4] & 63;
            #endregion message year,month,day,hour,min,sec decode
            index += 5;
            TriggeredReport.InfoTime = new DateTime(year, month, day, hour, min, second);
            TriggeredReport.GPSPresence = true;
            return index;
        }

        /// <summary>
        /// Same fixed 24-byte RSSI layout and outbound-level rounding as the immediate overload.
        /// </summary>
        private uint DecodeRssiReport(byte[] mbxml, LrrpTriggeredReport TriggeredReport, uint index)
        {
            #region message type decode
            var type = mbxml[index];
            var refferedType = mbxml[index + 1];
            #endregion message type decode

            #region outboundleveldata
            var outBoundLevelInDBm = new byte[2];
            Array.Copy(mbxml, index + 2, outBoundLevelInDBm, 0, 2);
            Array.Reverse(outBoundLevelInDBm);
            var outBoundLevel = BitConverter.ToUInt16(outBoundLevelInDBm, 0);
            var totalOutBoundLevel = 0;
            if (refferedType == 1)
            {
                totalOutBoundLevel = -56 - ((outBoundLevel >> 8) + (((outBoundLevel & 0xFF) * 1000 + 128000) / 256000));
            }
            else if (refferedType == 2)
            {
                totalOutBoundLevel = (outBoundLevel >> 8) + (((outBoundLevel & 0xFF) * 1000 + 128000) / 256000);
            }
            #endregion outboundleveldata

            var attenuation = mbxml[index + 4];
            var additionalAttenuation = mbxml[index + 5];
            var outBoundData = new byte[4];
            Array.Copy(mbxml, index + 6, outBoundData, 0, 4);

            #region inboundleveldata
            var inBoundLevelInDBm = new byte[2];
            Array.Copy(mbxml, index + 10, inBoundLevelInDBm, 0, 2);
            Array.Reverse(inBoundLevelInDBm);
            var inboundLevel = BitConverter.ToUInt16(inBoundLevelInDBm, 0);
            #endregion inboundleveldata

            #region Reference Long
            var refferedLongBytes = new byte[2];
            Array.Copy(mbxml, index + 12, refferedLongBytes, 0, 2);
            Array.Reverse(refferedLongBytes);
            var refferedlong = BitConverter.ToUInt16(refferedLongBytes, 0);
            #endregion Reference Long

            #region Reference Lat
            var refferedLatBytes = new byte[4];
            Array.Copy(mbxml, index + 14, refferedLatBytes, 0, 4);
            Array.Reverse(refferedLatBytes);
            var refferedlat = (int)BitConverter.ToUInt32(refferedLatBytes, 0);
            #endregion Reference Lat

            #region MS Long
            var msLongBytes = new byte[2];
            Array.Copy(mbxml, index + 18, msLongBytes, 0, 2);
            Array.Reverse(msLongBytes);
            var mslong = BitConverter.ToUInt16(msLongBytes, 0);
            #endregion MS Long

            #region MS Lat
            var msLatBytes = new byte[4];
            Array.Copy(mbxml, index + 20, msLatBytes, 0, 4);
            Array.Reverse(msLatBytes);
            var mslat = (int)BitConverter.ToUInt32(msLatBytes, 0);
            #endregion MS Lat

            index += 24;
            TriggeredReport.InboundRssi = new RssiReport(type, refferedType, totalOutBoundLevel, attenuation, additionalAttenuation, outBoundData, inboundLevel, refferedlong, refferedlat, mslong, mslat);
            return index;
        }

        /// <summary>
        /// Same header and element loop as the immediate parser, without the Connect Plus IPv4
        /// step. `IsConnectPlus` is not consulted here.
        /// </summary>
        private LrrpReport ParseTriggeredReportMessageNoTable(byte[] mbxml)
        {
            LrrpTriggeredReport TriggeredReport = null;
            if (mbxml != null)
            {
                TriggeredReport = new LrrpTriggeredReport();
                uint index = 0;
                ulong token = 0;
                ulong subtype = 0;
                ulong dataLength = 0;

                index += Util.UintvarToUint(mbxml, index, out token);
                TriggeredReport.DocumentId = token;
                index += Util.UintvarToUint(mbxml, index, out dataLength); //now data start
                dataLength = (ulong)mbxml.Length - 2; //mbxml even contain WSP header of data length 2byte
                token = 0;
                index += Util.UintvarToUint(mbxml, index, out token);
                if (token == 34)//if it is a reported document
                {
                    var requestIdLength = mbxml[index++];
                    TriggeredReport.RequestID = 0;
                    for (var i = 0; i < requestIdLength; i++)
                    {
                        TriggeredReport.RequestID <<= 8;
                        TriggeredReport.RequestID |= mbxml[index];
                        index++;
                    }
                }

                // Runs to the end of the buffer, since `dataLength + 2` equals the buffer length.
                while (index < dataLength + 2)
                {
                    // Unknown tokens consume only their own byte.
                    subtype = mbxml[index++];
                    switch (subtype)
                    {
                        #region element tokens
                        case 1:         // Rssi Report Type
                            index = DecodeRssiReport(mbxml, TriggeredReport, index);
                            break;
                        case 52:        // Info_Time_Type
                            index = DecodeInfoTime(mbxml, TriggeredReport, index);
                            break;
                        case 55:        // Result
                            {
                                if (mbxml[index] == 15)
                                {
                                    TriggeredReport.GPSPresence = false;
                                }
                                index += Util.UintvarToUint(mbxml, index, out subtype);
                                try
                                {
                                    if (mbxml[index] != 1)
                                    {
                                        throw new MbXmlParserException((int)Constants.ErrorType.NoUnitLocation);
                                    }
                                }
                                catch (Exception)
                                {
                                    throw new MbXmlParserException((int)Constants.ErrorType.NoUnitLocation);
                                }
                            }
                            break;
                        case 56:        // Congestion Delay 
                        case 57:
                            {
                                throw new MbXmlParserException(-488);   // ERR_MBXML_PARSER_DELAYCONGESTION  
                            }
                        case 81:        // Circle 2d Type
                            index = DecodeCircle2d(mbxml, TriggeredReport, index);
                            break;
                        case 84:        // Circle 3d with Altitude Sfloat Type
                            index = DecodeCircle3d(mbxml, TriggeredReport, index);
                            break;
                        case 85:        // Circle 3d with Altitude Ufloat Type
                            index = DecodeCircle3dWithAccuracy(mbxml, TriggeredReport, index);
                            break;
                        case 101:       // Confidences
                            {
                                var confidence = mbxml[index++];
                                TriggeredReport.LevelOfConfidence = confidence;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                        #endregion
                    }
                }
                // A report with no time element gets the local time at parse time.
                if (TriggeredReport.InfoTime == default(DateTime))
                    TriggeredReport.InfoTime = DateTime.Now;
            }

            return TriggeredReport;
        }
        /// <summary>
        /// Returns a base report even for a null buffer. After the header and optional request id,
        /// exactly one token byte is read, and only a result token (55) is examined further.
        /// </summary>
        private LrrpReport ParseAnswerReportMessageNoTable(byte[] mbxml)
        {
            uint index = 0;
            ulong token = 0;
            ulong dataLength = 0;
            var ansReport = new LrrpReport();

            if (mbxml != null)
            {
                index += Util.UintvarToUint(mbxml, index, out token);
                ansReport.DocumentId = token;
                index += Util.UintvarToUint(mbxml, index, out dataLength); //now data start
                dataLength = (ulong)mbxml.Length - 2; //mbxml even contain WSP header of data length 2byte
                token = 0;
                index += Util.UintvarToUint(mbxml, index, out token);
                if (token == 34)//if it is a reported document
                {
                    var requestIdLength = mbxml[index++];
                    ansReport.RequestID = 0;
                    for (var i = 0; i < requestIdLength; i++)
                    {
                        ansReport.RequestID <<= 8;
                        ansReport.RequestID |= mbxml[index];
                        index++;
                    }
                }

                // A buffer that ends right after the request id throws `IndexOutOfRangeException`
                // here.
                token = mbxml[index++];
                if (token == 55)
                {
                    token = mbxml[index];
                    // The result code is peeked without advancing. Code 10 aborts with -485, code
                    // 22 is stored in `AnswerException`, and any other code returns the report
                    // unchanged.
                    switch (token)
                    {
                        case 10:
                            throw new MbXmlParserException(-485);
                        case 22:
                            ansReport.AnswerException = 22;
                            break;
                        default:
                            break;
                    }
                }
            }

            return ansReport;
        }

        /// <summary>
        /// Same header handling as the answer parser. The result codes are stricter: only 21 is
        /// accepted.
        /// </summary>
        private LrrpReport ParseTriggeredStopAnswerMessageNoTable(byte[] mbxml)
        {
            uint index = 0;
            ulong token = 0;
            ulong dataLength = 0;
            var ansReport = new LrrpReport();

            if (mbxml != null)
            {
                index += Util.UintvarToUint(mbxml, index, out token);
                ansReport.DocumentId = token;
                index += Util.UintvarToUint(mbxml, index, out dataLength); //now data start
                dataLength = (ulong)mbxml.Length - 2; //mbxml even contain WSP header of data length 2byte
                token = 0;
                index += Util.UintvarToUint(mbxml, index, out token);
                if (token == 34)//if it is a reported document
                {
                    var requestIdLength = mbxml[index++];
                    ansReport.RequestID = 0;
                    for (var i = 0; i < requestIdLength; i++)
                    {
                        ansReport.RequestID <<= 8;
                        ansReport.RequestID |= mbxml[index];
                        index++;
                    }
                }

                token = mbxml[index++];
                if (token == 55)
                {
                    token = mbxml[index];
                    // Code 10 throws -485 and code 21 is stored in `AnswerException`. Any other
                    // result code throws -484, whereas the answer parser accepts such codes
                    // silently.
                    switch (token)
                    {
                        case 10:
                            throw new MbXmlParserException(-485);
                        case 21:
                            ansReport.AnswerException = 21;
                            break;
                        default:
                            throw new MbXmlParserException(-484);
                    }
                }
            }

            return ansReport;
        }

    }
}
