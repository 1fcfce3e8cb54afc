/*
 * Decodes variable-length integers and fractions from byte buffers and encodes unsigned values
 * into the same form. Each octet carries seven value bits, most significant group first, and bit 7
 * marks that another octet follows. Every decoder takes a buffer and start index, writes the value
 * through an out parameter and returns the octets consumed so callers can advance. The float
 * decoders chain two integer decodes, the fraction starting where the integer part ended.
 */
using System;
using System.Collections;
using Garlevik.Lrrp.Exceptions;

namespace Garlevik.Lrrp
{
    static class Util
    {
        /// <summary>
        /// Returns bits bitLeft down to bitRight (bit 0 least significant), shifted down to bit 0;
        /// for example 0xB5 with 6,0 gives 0x35. If bitLeft is below bitRight the loop never runs
        /// and 0 is returned.
        /// </summary>
        public static byte BitField(byte octet, int bitLeft, int bitRight)
        {
            if (bitLeft > 7 || bitLeft < 0)
            {
                throw new LrrpInvalidParameterException();
            }

            if (bitRight < 0 || bitRight > 7)
            {
                throw new LrrpInvalidParameterException();
            }

            var bits = new BitArray(BitConverter.GetBytes((short)octet));

            byte value = 0;
            for (int i = bitLeft; i >= bitRight; i--)
            {
                if (bits[i])
                {
                    value += (byte)Math.Pow(2, i);
                }
            }
            return (byte)(value >> bitRight);
        }

        /// <summary>
        /// Reads at most five octets, stopping after the first with bit 7 clear; for example 0x81
        /// 0x05 gives (1 &lt;&lt; 7) | 5 = 133 and returns 2.
        /// </summary>
        public static uint UintvarToUint(byte[] buf, uint index, out ulong value)
        {
            value = 0;
            uint octetCounter = 0;
            uint octetCount = 0;
            do
            {
                value = (value << 7) | BitField(buf[index], 6, 0);

                octetCount++;
                if (BitField(buf[index++], 7, 7) != 0x01)
                {
                    break;
                }
            } while (++octetCounter < 5);

            return octetCount;
        }

        /// <summary>
        /// Packs the encoding into a uint with the lowest group in the low byte, its bit 7 clear,
        /// and bit 7 set on each higher byte; 133 yields 0x8105, bytes 0x81 0x05 read high first.
        /// Zero yields 0.
        /// </summary>
        public static uint UintToUintvar(uint value)
        {
            uint retVal = 0x00;
            int ctr = 0;
            int i = 0;
            do
            {
                // Bit 7 of each output byte is reserved for the flag, so input bits skip over it.
                if (i % 8 == 7)
                {
                    if (i > 7)
                        retVal += (uint)1 << i;
                    i++;
                }
                retVal += ((value >> ctr) & 1) << i;
                ctr++;
                i++;
            } while ((value >> (ctr - 1) > 0x00) || ((i - 1) % 8 != 0));

            return retVal;
        }

        /// <summary>
        /// The first octet holds the sign in bit 6 and only six magnitude bits, and the magnitude
        /// is negated rather than stored as two's complement: 0x45 gives -5. At most four octets
        /// are read.
        /// </summary>
        public static uint SintvarToInt(byte[] buf, uint index, out int value)
        {
            value = 0;
            uint octetCounter = 0;
            bool isNegative = false;
            int bitRight = 6;

            uint octetCount = 0;
            do
            {
                if (octetCounter == 0)
                {
                    isNegative = BitField(buf[index], 6, 6) == 0x01;
                    bitRight = 5;
                }
                else
                {
                    bitRight = 6;
                }

                value = (value << 7) | BitField(buf[index], bitRight, 0);

                octetCount++;
                if (BitField(buf[index++], 7, 7) != 0x01)
                {
                    break;
                }
            } while (++octetCounter < 4);

            if (isNegative)
            {
                value = value * -1;
            }

            return octetCount;
        }

        public static uint UfloatvarToFloat(byte[] buf, uint index, out float value)
        {
            value = 0;
            ulong realTemp = 0;
            ulong fracTemp = 0;

            uint octetCount = 0;
            octetCount += Util.UintvarToUint(buf, index, out realTemp);
            uint octetCount2 = 0;
            octetCount2 += Util.UintvarToUint(buf, index + octetCount, out fracTemp);
            octetCount += octetCount2;

            // The fraction scales by 128 per fraction octet: 0x03 0x40 gives 3 + 64/128 = 3.5 and
            // returns 2.
            value = realTemp + (float)fracTemp / (float)(Math.Pow(128, octetCount2));

            return octetCount;
        }

        public static uint SfloatvarToFloat(byte[] buf, uint index, out float value)
        {
            value = 0;
            int realTemp = 0;
            ulong fracTemp = 0;

            uint octetCount = 0;
            octetCount += Util.SintvarToInt(buf, index, out realTemp);
            // The sign is reread here because an integer part of zero cannot carry it: 0x40 0x40
            // gives realTemp 0, yet the result is -0.5.
            bool isNegative = BitField(buf[index], 6, 6) == 0x01;
            uint octetCount2 = 0;
            octetCount2 += Util.UintvarToUint(buf, index + octetCount, out fracTemp);
            octetCount += octetCount2;

            value = Math.Abs((float)realTemp) + (float)fracTemp / (float)(Math.Pow(128, octetCount2));
            value = value * (isNegative ? -1 : 1);

            return octetCount;
        }
    }
}
