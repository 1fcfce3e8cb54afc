/*
 * Static helpers with no shared state, mostly for binary radio messages and IP settings. Read and
 * Write walk an object's StructField properties in ascending Order, convert each value between its
 * runtime type and bytes in the requested ByteOrder through ExtractBytes and ReverseBytes, and
 * return the next buffer index, so several calls can be chained over one array. Encipher and
 * Decipher run 32 TEA rounds over a two-word seed with a key given as space-separated hex. The
 * remaining methods check or convert IP addresses, masks, IDs and ports held as strings, run
 * external commands through ExecuteCommand, and format times, distances and coordinates for
 * display.
 */
namespace Pritatro
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;

    public static class Util
    {
        #region TEA private functions
        /// <summary>
        /// Turns a key such as "1A 2B 3C 4D" into { 0x1A, 0x2B, 0x3C, 0x4D }; Encipher and Decipher
        /// read only the first four words, so a key with fewer than four parts makes them throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static uint[] FormatKey(string key)
        {
            // An empty key is rejected here. Any other content is left to Convert.ToUInt32, which
            // throws on text that is not hex.
            if (key.Length == 0)
            {
                throw new System.ArgumentException("Key must be between 1 and 35 characters in length");
            }

            // Parts are separated by single spaces, so the number of words equals the number of
            // spaces plus one.
            string[] keys = key.Split(' ');
            uint[] formattedKey = new uint[keys.Length];

            int i = 0;
            foreach (string tKey in keys)
            {
                // Each part is parsed in base 16 and must fit in 32 bits.
                formattedKey[i++] = Convert.ToUInt32(tKey, 16);
            }
            return formattedKey;
        }
        #endregion TEA private functions

        /// <summary>
        /// Returns only the properties marked with StructField, sorted by their Order value, which
        /// fixes the byte layout used by Read and Write. Public and non-public instance properties
        /// are both collected.
        /// </summary>
        private static IList<PropertyInfo> GetProperties(object o, bool inherit)
        {
            Type t = o.GetType();
            List<PropertyInfo> pInfoList = new List<PropertyInfo>();
            if (inherit)
            {
                // Each ancestor's own properties are inserted at the front. The loop climbs the
                // hierarchy, so the most distant ancestor ends up first and the direct parent
                // last.
                for (Type parent = t.BaseType; parent != null; parent = parent.BaseType)
                {
                    pInfoList.InsertRange(0, parent.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public));
                }
            }
            // The type's own properties go in front of all inherited ones. Only with inherit false
            // is the list limited to this type.
            pInfoList.InsertRange(0, t.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public));
            SortedList<ushort, PropertyInfo> propertyMap = new SortedList<ushort, PropertyInfo>();
            object[] attrs = null;
            object attr = null;
            foreach (PropertyInfo p in pInfoList)
            {
                attrs = p.GetCustomAttributes(false);
                // Attributes are looked up with inherit false, so a StructField on an overridden
                // base property is not seen through the override.
                if ((attr = Array.Find(attrs, IsStructField)) == null)
                {
                    continue;
                }

                // Removing first lets a later property with the same Order replace an earlier one
                // instead of making SortedList.Add throw. Only one property per Order is kept.
                propertyMap.Remove(((StructField)attr).Order);
                propertyMap.Add(((StructField)attr).Order, p);
            }

            // SortedList keeps its keys ascending, so properties come out in Order sequence no
            // matter how they were declared.
            return propertyMap.Values;
        }

        private static bool IsStructField(object o)
        {
            return o is StructField;
        }

        /// <summary>
        /// Unboxes an enum value to its underlying integer, so Read and Write treat an enum
        /// property like a plain int, uint, ushort or byte of the same width.
        /// </summary>
        private static object GetValue(Type enumType, object enumVal)
        {
            Type underlyingType = Enum.GetUnderlyingType(enumType);
            object val = null;
            if (underlyingType == typeof(int))
            {
                val = (int)enumVal;
            }
            else if (underlyingType == typeof(uint))
            {
                val = (uint)enumVal;
            }
            else if (underlyingType == typeof(ushort))
            {
                val = (ushort)enumVal;
            }
            else if (underlyingType == typeof(byte))
            {
                val = (byte)enumVal;
            }
            // Enums based on short, long, sbyte or ulong give null here, and Read and Write then
            // skip that property.
            return val;
        }

        /// <summary>
        /// Builds the argument line for the route command and returns only its exit code. Any
        /// output the command prints is dropped.
        /// </summary>
        private static int RouteCommand(bool add, bool persistent, string ip1, string mask, string ip2, string metric)
        {
            string output = string.Empty;

            ip1 = ip1.Replace(" ", string.Empty);
            mask = mask.Replace(" ", string.Empty);
            ip2 = ip2.Replace(" ", string.Empty);
            // Spaces are stripped from every part so each one stays a single argument. A null or
            // empty metric becomes "1".
            metric = !string.IsNullOrEmpty(metric) ? metric.Replace(" ", string.Empty) : "1";

            string param = string.Empty;
            // With add and persistent set, and IP1, MASK and IP2 standing for the inputs, the
            // result is "-p add IP1 mask MASK IP2 metric 1".
            param = (persistent ? "-p " : string.Empty) + (add ? "add" : "delete")
                + " " + ip1 + " mask " + mask + " " + ip2 + " metric " + metric;

            int exitCode = ExecuteCommand("route", param, out output);

            return exitCode;
        }

        /// <summary>
        /// Maps one hex digit character to its value. Only digits and uppercase A to F give correct
        /// values, which is why StringToHexVal uppercases its input first.
        /// </summary>
        private static int GetHexVal(char hex)
        {
            int val = (int)hex;
            // Characters below 58 are digits, so '7' (55) gives 7. Letters subtract 55, so 'B'
            // (66) gives 11.
            return val - (val < 58 ? 48 : 55);
        }

        /// <summary>
        /// Check if the addr string is a valid IP address
        /// </summary>
        /// <param name="addr">string object that containing the address to validate</param>
        /// <returns>true if the addr is valid, otherwise false</returns>
        public static bool IsValidIP(string addr)
        {
            //check for null
            if (addr == null)
            {
                return false;
            }

            IPAddress address;

            // When TryParse fails, address stays null, so reading AddressFamily throws and the
            // catch returns false. IPv6 text parses but fails the InterNetwork check.
            try
            {
                //create the address using the address string passed in
                IPAddress.TryParse(addr, out address);

                //check if the new IP address was created using the same address string as the one passed in.
                //  If not, this is classified as an invalid IP address (ex: if the addr string was "1234", the IPAddress class 
                //  will parse that and return as "0.0.4.210").
                return address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&  address.ToString().Equals(addr);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the Win32Windows and Win32NT platform IDs count. Every other PlatformID gives
        /// false.
        /// </summary>
        public static bool IsWindows()
        {
            bool isWindows = false;
            OperatingSystem osInfo = Environment.OSVersion;

            switch (osInfo.Platform)
            {
                case PlatformID.Win32Windows:
                case PlatformID.Win32NT:
                    isWindows = true;
                    break;

                default:
                    break;
            }

            return isWindows;
        }

        public static bool IsMCDDInstalled()
        {
            // Runs a WMI query over Win32_Product for an entry matching the caption and vendor
            // prefix in the query. The result is true when at least one installed product is
            // found.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Product WHERE Caption = 'Multi Channel Device Driver' and Vendor LIKE 'Pritatro Solutions%'");
            return searcher.Get().Count > 0;
        }

        /// <summary>
        /// Same as the three-argument overload with permitZero false, so a time of zero seconds and
        /// zero microseconds becomes 1.
        /// </summary>
        public static long GetMilliSeconds(long seconds, long microSeconds)
        {
            return GetMilliSeconds(seconds, microSeconds, false);
        }
        public static long GetMilliSeconds(long seconds, long microSeconds, bool permitZero)
        {
            // Handle the scenario if the sender did not set time field
            if ((seconds == 0) && (microSeconds == 0) && !permitZero)
            {
                return 1;
            }
            else
            {
                // Microseconds are truncated to whole milliseconds, so 2 s and 500999 µs give 2500
                // and 999 µs alone adds nothing.
                return seconds * 1000 + microSeconds / 1000;
            }
        }

        #region TEA public methods

        /// <summary>
        /// Encipher seed using TEA algorithm
        /// </summary>
        /// <param name="authSeed">Seed to encipher</param>
        /// <param name="encryptedSeed">Object to return enciphered seed</param>
        /// <param name="strkey">Key to encipher the seed</param>
        /// <param name="strdelta">Enciphering value</param>
        public static void Encipher(uint[] authSeed, ref uint[] encryptedSeed, string strkey, string strdelta)
        {
            // The key is parsed on every call. No parsed key is cached between calls.
            uint[] key = FormatKey(strkey);
            // The delta is added to sum once per round, so Decipher must be given the same delta
            // text.
            uint ndelta = Convert.ToUInt32(strdelta, 16);

            uint sum = 0;
            // 0x20 is 32 rounds, and Decipher runs the same count.
            uint n = 0x20;
            // Only the first two words of authSeed are read, so it must hold at least two
            // elements.
            uint y = authSeed[0], z = authSeed[1];
            uint a = key[0], b = key[1], c = key[2], d = key[3];

            // Each round first updates y from z and then z from the new y. Decipher reverses both
            // the order of these steps and the direction of the arithmetic.
            while (n-- > 0)
            {
                sum += ndelta;
                y += ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
                z += ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
            }
            // The caller's array is filled in place and never replaced, so it must already hold at
            // least two elements.
            encryptedSeed[0] = y;
            encryptedSeed[1] = z;
        }

        /// <summary>
        /// Decipher seed using TEA algorithm
        /// </summary>
        /// <param name="encryptedSeed">Seed to decipher</param>
        /// <param name="decipheredSeed">Object to return deciphered seed</param>
        /// <param name="strkey">Key to decipher the seed</param>
        /// <param name="strdelta">Deciphering value</param>
        public static void Decipher(uint[] encryptedSeed, ref uint[] decipheredSeed, string strkey, string strdelta)
        {
            // Decipher uses the same key format and the same parsing as Encipher.
            uint[] key = FormatKey(strkey);
            uint ndelta = Convert.ToUInt32(strdelta, 16);

            uint n = 0x20;
            uint y = encryptedSeed[0], z = encryptedSeed[1];
            // sum starts at this fixed value and drops by the delta in each of the 32 rounds. It
            // retraces Encipher's sums only when 32 times the delta, modulo 2^32, equals this
            // start value.
            uint sum = 0xC6EF3720;
            uint a = key[0], b = key[1], c = key[2], d = key[3];

            while (n-- > 0)
            {
                z -= ((y << 4) + c) ^ (y + sum) ^ ((y >> 5) + d);
                y -= ((z << 4) + a) ^ (z + sum) ^ ((z >> 5) + b);
                // sum is lowered after both words are restored, which mirrors Encipher adding to
                // it before using it.
                sum -= ndelta;
            }
            decipheredSeed[0] = y;
            decipheredSeed[1] = z;
        }
        #endregion TEA public methods

        /// <summary>
        /// Reverses count bytes from start in place and returns the same array. With start 2 and
        /// count 4, index 2 swaps with 5 and index 3 with 4.
        /// </summary>
        public static byte[] ReverseBytes(byte[] inArray, int start, int count)
        {
            byte temp;
            int highCtr = start + count - 1;

            // The loop runs count / 2 times, so with an odd count the middle byte stays where it
            // is.
            for (int ctr = start; ctr < start + count / 2; ctr++)
            {
                temp = inArray[ctr];
                inArray[ctr] = inArray[highCtr];
                inArray[highCtr] = temp;
                highCtr -= 1;
            }

            return inArray;
        }

        /// <summary>
        /// Decodes one value whose type is taken from o's runtime type, so o serves only to pick
        /// the type, for example (ushort)0. The decoded value is returned as a new boxed object.
        /// </summary>
        public static object ReadPrimitive(object o, byte[] data, int startIndex, ByteOrder byteOrder)
        {
            Type objectType = o.GetType();
            if (objectType.IsPrimitive)
            {
                byte[] tData;
                if (objectType == typeof(Int16))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 2);
                    o = BitConverter.ToInt16(tData, 0);
                    startIndex += 2;
                }
                else if (objectType == typeof(UInt16))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 2);
                    o = BitConverter.ToUInt16(tData, 0);
                    startIndex += 2;
                }
                else if (objectType == typeof(Int32))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 4);
                    o = BitConverter.ToInt32(tData, 0);
                    startIndex += 4;
                }
                else if (objectType == typeof(UInt32))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 4);
                    o = BitConverter.ToUInt32(tData, 0);
                    startIndex += 4;
                }
                else if (objectType == typeof(byte))
                {
                    // A single byte needs no reordering and is read directly.
                    o = data[startIndex];
                    startIndex += 1;
                }
                else if (objectType == typeof(Int64))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 8);
                    o = BitConverter.ToInt64(tData, 0);
                    startIndex += 8;
                }
                else if (objectType == typeof(UInt64))
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 8);
                    o = BitConverter.ToUInt64(tData, 0);
                    startIndex += 8;
                }
                else
                {
                    // Only Int16, UInt16, Int32, UInt32, Int64, UInt64 and byte are decoded here.
                    // Other primitives, such as bool or double, throw NotSupportedException.
                    throw new NotSupportedException("Type not supported: " + objectType);
                }
            }
            else
            {
                // Anything that is not a primitive, including strings and arrays, is rejected with
                // a plain Exception.
                throw new Exception("This is not a primitive object.");
            }

            return o;
        }

        /// <summary>
        /// Fills the StructField properties of o from data in Order sequence, starting at
        /// startIndex, and returns the index just past the last byte consumed. The caller can
        /// therefore pass that index to the next Read.
        /// </summary>
        public static int Read(object o, byte[] data, int startIndex, ByteOrder byteOrder, bool inherit)
        {
            IList<PropertyInfo> propertyList = GetProperties(o, inherit);

            foreach (PropertyInfo p in propertyList)
            {
                byte[] tData;
                object val;
                // An enum is first turned into its underlying integer, so its width is taken from
                // that type.
                if (p.PropertyType.IsEnum)
                {
                    val = GetValue(p.PropertyType, p.GetValue(o, null));
                }
                else
                {
                    val = p.GetValue(o, null);
                }
                // The width is chosen from the property's current value, not from its declared
                // type. A null value, or a type with no branch here such as long, is skipped
                // without moving startIndex.
                if (val is int)
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 4);
                    p.SetValue(o, BitConverter.ToInt32(tData, 0), null);
                    startIndex += 4;
                }
                else if (val is uint)
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 4);
                    p.SetValue(o, BitConverter.ToUInt32(tData, 0), null);
                    startIndex += 4;
                }
                else if (val is Int16)
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 2);
                    p.SetValue(o, BitConverter.ToInt16(tData, 0), null);
                    startIndex += 2;
                }
                else if (val is UInt16)
                {
                    tData = ExtractBytes(data, startIndex, byteOrder, 2);
                    p.SetValue(o, BitConverter.ToUInt16(tData, 0), null);
                    startIndex += 2;
                }
                else if (val is byte)
                {
                    // A byte property takes the next byte directly, with no reordering.
                    p.SetValue(o, data[startIndex], null);
                    startIndex += 1;
                }
                else if (val is byte[])
                {
                    // The existing array's length decides how many bytes are read. They are copied
                    // into that same array, so the array must be allocated before the call and the
                    // property itself is not reassigned.
                    int len = ((byte[])val).Length;
                    Array.Copy(data, startIndex, (byte[])val, 0, len);
                    startIndex += len;
                }
                else if (val is string)
                {
                    // A string needs a buffer of at least two bytes and a start inside it.
                    // Otherwise the property is set to null.
                    if (data.Length > 1 && startIndex < data.Length)
                    {
                        ASCIIEncoding enc = new ASCIIEncoding();
                        // The text runs from startIndex up to, but not including, the last byte of
                        // the buffer.
                        string str = enc.GetString(data, startIndex, data.Length - 1 - startIndex);

                        // Everything from the first NUL character onward is cut off, so "AB\0CD"
                        // becomes "AB".
                        p.SetValue(o, (str.Contains("\0") ? str.Remove(str.IndexOf('\0', 0)) : str), null);
                    }
                    else
                    {
                        p.SetValue(o, null, null);
                    }
                    startIndex += 1;
                }
                else if (val is Array && val.GetType().GetElementType().IsPrimitive)
                {
                    // Each element of a primitive array is read as four bytes and stored as a
                    // UInt32 boxed value.
                    for (int i = 0; i < ((System.Array)val).Length; i++)
                    {
                        tData = ExtractBytes(data, startIndex, byteOrder, 4);
                        ((System.Array)val).SetValue(BitConverter.ToUInt32(tData, 0), i);
                        startIndex += 4;
                    }
                } 
                else if (val is Array)
                {
                    // Each element of any other array is read recursively with inherit false, so
                    // the elements must already exist and are filled in place, in array order.
                    foreach (var item in (Array)val)
                    {
                        startIndex = Read(item, data, startIndex, byteOrder, false);
                    }
                }
            }

            // The returned index is where the next field or message starts in data.
            return startIndex;
        }

        /// <summary>
        /// Writes o into data from startIndex and returns the index after the last byte written,
        /// the mirror of Read. Byte order is applied through ReverseBytes, and data must be large
        /// enough to hold everything written.
        /// </summary>
        public static int Write(object o, byte[] data, int startIndex, ByteOrder byteOrder, bool inherit)
        {
            Type objectType = o.GetType();
            // A boxed primitive is written directly. Primitives with no branch below, such as bool
            // or double, write nothing and leave startIndex as it is.
            if (objectType.IsPrimitive)
            {
                byte[] tData;
                if (o is Int16)
                {
                    tData = BitConverter.GetBytes((Int16)o);
                    // BitConverter gives host order. This call flips the bytes in place when the
                    // requested order differs, and its return value is not needed.
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 2);
                    startIndex += 2;
                }
                else if (o is UInt16)
                {
                    tData = BitConverter.GetBytes((UInt16)o);
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 2);
                    startIndex += 2;
                }
                else if (o is Int32)
                {
                    tData = BitConverter.GetBytes((Int32)o);
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 4);
                    startIndex += 4;
                }
                else if (o is UInt32)
                {
                    tData = BitConverter.GetBytes((UInt32)o);
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 4);
                    startIndex += 4;
                }
                else if (o is Int64)
                {
                    tData = BitConverter.GetBytes((Int64)o);
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 8);
                    startIndex += 8;
                }
                else if (o is UInt64)
                {
                    tData = BitConverter.GetBytes((UInt64)o);
                    ReverseBytes(tData, byteOrder);
                    Array.Copy(tData, 0, data, startIndex, 8);
                    startIndex += 8;
                }
                else if (o is byte)
                {
                    // A single byte needs no reordering.
                    data[startIndex] = (byte)o;
                    startIndex += 1;
                }
            }
            else
            {
                // For any other object, the StructField properties are written in ascending Order,
                // the same sequence Read uses to decode them.
                IList<PropertyInfo> pList = GetProperties(o, inherit);
                foreach (PropertyInfo p in pList)
                {
                    byte[] tData;
                    object val = null;
                    if (p.PropertyType.IsEnum)
                    {
                        val = GetValue(p.PropertyType, p.GetValue(o, null));
                    }
                    else
                    {
                        val = p.GetValue(o, null);
                    }
                    if (val is int)
                    {
                        tData = BitConverter.GetBytes((int)val);
                        ReverseBytes(tData, byteOrder);
                        Array.Copy(tData, 0, data, startIndex, 4);
                        startIndex += 4;
                    }
                    else if (val is uint)
                    {
                        tData = BitConverter.GetBytes((uint)val);
                        ReverseBytes(tData, byteOrder);
                        Array.Copy(tData, 0, data, startIndex, 4);
                        startIndex += 4;
                    }
                    else if (val is short)
                    {
                        tData = BitConverter.GetBytes((short)val);
                        ReverseBytes(tData, byteOrder);
                        Array.Copy(tData, 0, data, startIndex, 2);
                        startIndex += 2;
                    }
                    else if (val is ushort)
                    {
                        tData = BitConverter.GetBytes((ushort)val);
                        ReverseBytes(tData, byteOrder);
                        Array.Copy(tData, 0, data, startIndex, 2);
                        startIndex += 2;
                    }
                    else if (val is byte)
                    {
                        data[startIndex] = (byte)val;
                        startIndex += 1;
                    }
                    else if (val is byte[])
                    {
                        // A byte array is copied as it is, in full, with no reordering and no
                        // length prefix.
                        tData = (byte[])val;
                        Array.Copy(tData, 0, data, startIndex, tData.Length);
                        startIndex += tData.Length;
                    }
                    else if (val is Array && val.GetType().GetElementType().IsPrimitive)
                    {
                        foreach (var item in (Array)val)
                        {
                            // Elements are unboxed as uint and written as four bytes each, which
                            // matches how Read fills primitive arrays.
                            tData = BitConverter.GetBytes((uint)item);
                            ReverseBytes(tData, byteOrder);
                            Array.Copy(tData, 0, data, startIndex, 4);
                            startIndex += 4;
                        }
                    } 
                    else if (val is Array)
                    {
                        foreach (var item in (Array)val)
                        {
                            // Nested objects are written recursively with inherit false. Each call
                            // continues from the index the previous one returned.
                            startIndex = Write(item, data, startIndex, byteOrder, false);
                        }
                    }
                }
            }
            // The returned index is the total length written when startIndex began at 0.
            return startIndex;
        }

        /// <summary>
        /// Copies length bytes from startIndex into a new array, so the caller's buffer is never
        /// reordered. With data { 0x01, 0x02 } and BigEndian on a little-endian host, the copy
        /// becomes { 0x02, 0x01 } and BitConverter.ToUInt16 then gives 0x0102 = 258.
        /// </summary>
        public static byte[] ExtractBytes(byte[] data, int startIndex, ByteOrder byteOrder, int length)
        {
            byte[] tData = new byte[length];
            Array.Copy(data, startIndex, tData, 0, length);

            // Bytes are swapped only when the requested order differs from the host's. Determine
            // never matches either test, so it leaves the bytes in host order.
            if (((byteOrder == ByteOrder.BigEndian) && (BitConverter.IsLittleEndian))
                || ((byteOrder == ByteOrder.LittleEndian) && (!BitConverter.IsLittleEndian)))
            {
                return ReverseBytes(tData);
            }

            return tData;
        }

        /// <summary>
        /// An extension method that reverses inArray in place under the same order test as
        /// ExtractBytes and returns that same array.
        /// </summary>
        public static byte[] ReverseBytes(this byte[] inArray, ByteOrder byteOrder)
        {
            if (((byteOrder == ByteOrder.BigEndian) && (BitConverter.IsLittleEndian))
                || ((byteOrder == ByteOrder.LittleEndian) && (!BitConverter.IsLittleEndian)))
            {
                ReverseBytes(inArray);
            }
            return inArray;
        }

        /// <summary>
        /// Reverses the whole array in place and returns it. For an array of one byte or none,
        /// nothing is swapped.
        /// </summary>
        public static byte[] ReverseBytes(this byte[] inArray)
        {
            byte temp;
            int highCtr = inArray.Length - 1;

            for (int ctr = 0; ctr < inArray.Length / 2; ctr++)
            {
                temp = inArray[ctr];
                inArray[ctr] = inArray[highCtr];
                inArray[highCtr] = temp;
                highCtr -= 1;
            }

            return inArray;
        }
        
        /// <summary>
        /// Lowercases everything, then uppercases the first character, so "hELLO" becomes "Hello".
        /// The string must hold at least one character.
        /// </summary>
        public static string FormatFirstLetterUpperCase(string str)
        {
            str = str.ToLower();
            string temp = str.Substring(0, 1).ToUpper();
            return temp + str.Substring(1, str.Length - 1);
        }

        /// <summary>
        /// Compares only the first a.Length bytes, so it returns true when b begins with all of a.
        /// b must be at least as long as a, and an empty a always gives true.
        /// </summary>
        public static bool Compare(byte[] a, byte[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds an IPv4 address whose first octet is networkID and whose last three octets hold
        /// garlevikID. For example, networkID 10 with garlevikID 0x000105 gives the octets 10, 0,
        /// 1, 5.
        /// </summary>
        public static IPAddress GetIPAddress(byte networkID, int garlevikID)
        {
            int tmpNwId = networkID;
            // garlevikID is OR'd in unshifted, so only its low 24 bits stay out of the first
            // octet.
            int tmpIP = (tmpNwId << 24 | garlevikID);
            // On a little-endian host, this moves the first octet into the lowest byte, where
            // IPAddress(long) expects it.
            Int64 nwIP = IPAddress.HostToNetworkOrder(tmpIP);
            // Widening to Int64 sign-extends results with the top bit set. The mask keeps only the
            // 32 address bits, so a first octet of 128 or above still gives a valid address.
            nwIP = nwIP & 0x00000000FFFFFFFF;

            return new System.Net.IPAddress(nwIP);
        }

        /// <summary>
        /// Splits an IPv4 address into its first octet and the number formed by its last three
        /// octets, the reverse of GetIPAddress. The octets 10, 0, 1, 5 give networkID 10 and
        /// garlevikID 261 (0x000105).
        /// </summary>
        public static void GetNetwordIDAndGarlevikID(IPAddress ip, out byte networkID, out int garlevikID)
        {
            Int64 tmpIP = IPInNumber(ip.ToString());
            // IPInNumber returns an int that is negative for a first octet of 128 or above.
            // Masking after the widening restores the unsigned 32-bit value.
            tmpIP = tmpIP & 0x00000000FFFFFFFF;
            // Shifting right by 24 leaves only the first octet.
            networkID = (byte)((tmpIP & 0xFFFFFF00) >> 24);
            // The low three octets are kept as one 24-bit number.
            garlevikID = (int)tmpIP & 0x00FFFFFF;
        }

        /// <summary>
        /// Increase the first octet of an IP address by 1
        /// </summary>
        /// <param name="ip">IP address as a string to be increased by 1</param>
        /// <returns>the new string with the first octet increased by 1</returns>
        public static string IncreaseNetNumber(string ip)
        {
            string newIP;

            string[] separator = new string[] { "." };
            string[] splitIP = ip.Split(separator, StringSplitOptions.None);

            byte firstOctet;
            // Convert.ToByte throws for text that is not a number from 0 to 255. The increment
            // then wraps 255 to 0 in the default unchecked context.
            firstOctet = Convert.ToByte(splitIP[0]);
            firstOctet++;

            splitIP[0] = firstOctet.ToString();
            newIP = string.Join(separator[0], splitIP);
            return newIP;
        }

        /// <summary>
        /// Get the interface IP address by adding 1 to the 4th octet of the radio IP address
        /// </summary>
        /// <param name="ip">radio IP address as a string</param>
        /// <returns>the new string with the 4th octet increased by 1</returns>
        public static string GetInterfaceFromRadioIP(string ip)
        {
            string interfaceIP;

            string[] separator = new string[] { "." };
            string[] splitIP = ip.Split(separator, StringSplitOptions.None);

            byte firstOctet;
            // The fourth octet is incremented here despite the variable's name. The text needs at
            // least four parts, and 255 wraps to 0 the same way as in IncreaseNetNumber.
            firstOctet = Convert.ToByte(splitIP[3]);
            firstOctet++;

            splitIP[3] = firstOctet.ToString();
            interfaceIP = string.Join(separator[0], splitIP);
            return interfaceIP;
        }

        /// <summary>
        /// Returns val unchanged when it is null, empty or parses as an int. Otherwise exactly one
        /// trailing character is removed, so "12a" becomes "12" but "ab" becomes only "a". A value
        /// too large for int also loses its last digit.
        /// </summary>
        public static string IntOnly(string val)
        {
            string result = val;
            try
            {
                if (!string.IsNullOrEmpty(result))
                {
                    int.Parse(result);
                }
            }
            catch (Exception)
            {
                result = result.Substring(0, val.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Same trimming rule as IntOnly, but the test is that every character is a hex digit of
        /// either case. Null and empty strings are returned unchanged.
        /// </summary>
        public static string HexOnly(string val)
        {
            string result = val;
            try
            {
                if (!string.IsNullOrEmpty(result))
                {
                    Match match = Regex.Match(result, @"^[0-9A-F]+$", RegexOptions.IgnoreCase);
                    if (!match.Success)
                    {
                        result = result.Substring(0, val.Length - 1);
                    }
                }
            }
            catch (Exception)
            {
                result = result.Substring(0, val.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Each octet must be one of the listed prefix values, or one or more zeros. Every octet
        /// before one below 255 is 255 and every octet after it is zero, so the bits are contiguous.
        /// </summary>
        public static bool ValidMaskIP(string str)
        {
            Boolean isMatch = false;
            if (!string.IsNullOrEmpty(str))
            {
                //This regex will ensure that only values like the following are valid: //255.255.248.0 //255.255.255.128 or any other types of valid masks 
                const string octet = @"(255|254|252|248|240|224|192|128|0+)";
                Regex ip = new Regex(@"^(255\.255\.255\." + octet + @"|255\.255\." + octet + @"\.0+|255\." + octet + @"\.0+\.0+|" + octet + @"\.0+\.0+\.0+)$");
                isMatch = ip.IsMatch(str);
            }
            return isMatch;
        }
        /// <summary>
        /// Check whether ip is the correct format
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool ValidIP(string str)
        {
            bool isMatch = false;
            if (str != null)
            {
                const string octet = @"(0|[1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])";
                string pattern = @"^" + octet + @"\." + octet + @"\." + octet + @"\." + octet + "$";
                Regex ip = new Regex(pattern);
                isMatch = ip.IsMatch(str);
            }
            return isMatch;
        }

        /// <summary>
        /// Check whether string is a valid route metric
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ValidRouteMetric(string value)
        {
            bool result = false;
            try
            {
                // Null, non-numeric and out-of-range text all throw inside int.Parse and end as
                // false. Valid metrics run from 1 to 9999 inclusive.
                int metric = int.Parse(value);
                if ((metric >= 1) && (metric <= 9999))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Check whether string is valid hexatdecimal, without prefix, length multiple of 4
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ValidHex(string value)
        {
            bool result = false;
            string val = null;
            try
            {
                // Splits the text into four-character chunks, with the last one possibly shorter,
                // so "12345" is checked as "1234" and "5". Any length is accepted, an empty string
                // gives true, and null throws inside the try and gives false.
                int length = (value.Length+3)/4;
                for(int i=1; i<=length; i++)
                {
                    val = value.Substring((i-1)*4,Math.Min(4,value.Length-(i-1)*4));
                    // NumberStyles.HexNumber allows leading and trailing white space, so a chunk
                    // with spaces at its ends still parses. Four hex digits never overflow int.
                    int.Parse(val, NumberStyles.HexNumber);
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Accepts text that holds up to numOfBunches octets, with or without a trailing dot. The
        /// loop starts at pattern 2 × (4 − numOfBunches), so 4 tries every pattern, while 3 starts
        /// at three octets without a trailing dot and 1 tries only a single octet. numOfBunches is
        /// expected to be 1 to 4: 0 gives false, since no pattern is tried.
        /// </summary>
        public static bool ValidPartialIP(string str, int numOfBunches)
        {
            bool isMatch = false;
            if (str != null)
            {
                const string octet = @"(0|[1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])";
                string[] ipTxts = new string[7];
                ipTxts[0] = @"^" + octet + @"\." + octet + @"\." + octet + @"\." + octet + @"$";
                ipTxts[1] = @"^" + octet + @"\." + octet + @"\." + octet + @"\.$";
                ipTxts[2] = @"^" + octet + @"\." + octet + @"\." + octet + @"$";
                ipTxts[3] = @"^" + octet + @"\." + octet + @"\.$";
                ipTxts[4] = @"^" + octet + @"\." + octet + @"$";
                ipTxts[5] = @"^" + octet + @"\.$";
                ipTxts[6] = @"^" + octet + @"$";

                // We need to create regex based on the number of bunches in the string. For example, input of 172.16.128 will need to
                // check whether it matches ipTxts[2]
                for (int i = (2*(4 - numOfBunches)); i < ipTxts.Length && !isMatch; i++)
                {
                    Regex ip = new Regex(ipTxts[i]);
                    isMatch = ip.IsMatch(str);
                }
            }
            return isMatch;
        }

        /// <summary>
        /// Both bounds are exclusive: id must be at least 2 and below 0xFFE0FF when nonCapacityPlus
        /// is set, or below 0xFFFF otherwise.
        /// </summary>
        public static bool ValidID(int id, bool nonCapacityPlus)
        {
            int idMaxVal = 0;
            if (nonCapacityPlus)
            {
                idMaxVal = 0xFFE0FF;
            }
            else
            {
                idMaxVal = 0xFFFF;
            }
            return (id > 1) && (id < idMaxVal);
        }

        /// <summary>
        /// Returns the text unchanged when it is null, empty or a number from 1 to 16777215. A
        /// number out of range or too large for int loses its last character, so "16777216" becomes
        /// "1677721" and "-5" becomes "-".
        /// </summary>
        public static string ValidID(string val)
        {
            string result = val;
            if (!string.IsNullOrEmpty(result))
            {
                int num = 0;
                try
                {
                    num = Convert.ToInt32(result);
                    if (num < 1 || num > 16777215)
                    {
                        result = result.Substring(0, val.Length - 1);
                    }
                }
                catch (FormatException)
                {
                    // Text that is not a number is replaced by "0" instead of being trimmed.
                    result = "0";
                }
                catch (OverflowException)
                {
                    result = result.Substring(0, val.Length - 1);
                }
            }

            return result;
        }
        /// <summary>
        /// Trims one character when the number is outside 1 to 65535. Only OverflowException is
        /// caught, so non-numeric text makes Convert.ToInt32 throw FormatException to the caller.
        /// </summary>
        [Obsolete("Use the ValidPortNumber function")]
        public static string ValidPortRange(string val)
        {
            string result = val;
            if (!string.IsNullOrEmpty(result))
            {
                int num = 0;
                try
                {
                    num = Convert.ToInt32(result);
                    if (num < 1 || num > 65535)
                    {
                        result = result.Substring(0, val.Length - 1);
                    }
                }
                catch (OverflowException)
                {
                    result = result.Substring(0, val.Length - 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps values from 1 to 126 and trims one character otherwise. Convert.ToByte throws
        /// OverflowException for negatives and for values above 255, and that path also trims;
        /// FormatException reaches the caller.
        /// </summary>
        public static string ValidNetID(string val)
        {
            string result = val;
            if (!string.IsNullOrEmpty(result))
            {
                byte num = 0;
                try
                {
                    num = Convert.ToByte(result);
                    if (num < 1 || num > 126)
                    {
                        result = result.Substring(0, val.Length - 1);
                    }
                }
                catch (OverflowException)
                {
                    result = result.Substring(0, val.Length - 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Same trimming as ValidNetID, with the accepted range 225 to 239.
        /// </summary>
        public static string ValidGrpNetID(string val)
        {
            string result = val;
            if (!string.IsNullOrEmpty(result))
            {
                byte num = 0;
                try
                {
                    num = Convert.ToByte(result);
                    if (num < 225 || num > 239)
                    {
                        result = result.Substring(0, val.Length - 1);
                    }
                }
                catch (OverflowException)
                {
                    result = result.Substring(0, val.Length - 1);
                }
            }

            return result;
        }

        public static string ValidPartialGrpNetID(string val)
        {
            string result = val;
            if (!string.IsNullOrEmpty(result))
            {
                byte num = 0;
                try
                {
                    // The conversion serves only to reject numbers above 255, which trims "300" to
                    // "30"; FormatException is not caught. The regex below decides validity for
                    // the remaining values.
                    num = Convert.ToByte(result);
                    // Only the following patterns are valid
                    //  2
                    //  22
                    //  22[5-9]
                    //  23[0-9]
                    const string octet = @"(2|2[2-3]|22[5-9]|23[0-9])";
                    Regex ip = new Regex(@"^" + octet + "$");
                    if (!ip.IsMatch(result))
                    {
                        // A value such as "24" matches no allowed prefix and is trimmed to "2".
                        result = result.Substring(0, val.Length - 1);
                    }
                }
                catch (OverflowException)
                {
                    result = result.Substring(0, val.Length - 1);
                }
            }

            return result;
        }

        /// <summary>
        /// TryParse avoids exceptions. The range is 1 to 65534, since both bounds are exclusive.
        /// </summary>
        public static bool ValidPortNumber(string val)
        {
            bool result = false;
            if (val != null)
            {
                int num = 0;
                if (Int32.TryParse(val, out num))
                {
                    if (num > 0 && num < 65535)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Packs dotted text into a big-endian int, so the octets 10, 0, 1, 5 give 0x0A000105. In
        /// the default unchecked context, a first octet of 128 or above gives a negative result.
        /// </summary>
        public static int IPInNumber(string ip)
        {
            int num = 0;
            string[] separator = new string[] { ".", };
            string[] seg = ip.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            int val;
            for (int i = 0; i < seg.Length; i++)
            {
                val = Convert.ToInt32(seg[i]);
                // Empty parts are dropped by RemoveEmptyEntries, so each remaining part shifts by
                // its position among the parts actually present.
                num += (val << (8 * (3 - i)));
            }

            return num;
        }

        //Finds the previous IP address by splitting the ip into pieces and decrementing by 1
        public static string PreviousIP(string ip) 
        {
            StringBuilder finalIp = new StringBuilder();

            string[] separator = new string[] { ".", };
            string[] seg = ip.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            // All zeros is returned as it is instead of wrapping to all 255s.
            if ( ip.Equals("0.0.0.0") ) return ip;

            int val;
            // Walks from the last octet: zeros become 255 and the first nonzero octet drops by
            // one, so an address ending in .1.0 ends in .0.255 instead.
            for (int i = seg.Length - 1; i >= 0; i--)
            {
                val = Convert.ToInt32(seg[i]);
                if (val > 0)
                {
                    val--;
                    seg[i] = val.ToString();
                    break;
                }
                else if (val == 0)
                {
                    seg[i] = "255";
                }
            }

            for (int i = 0; i < seg.Length; i++)
            {
                finalIp.Append(seg[i]);
                if (i < seg.Length - 1)
                {
                    finalIp.Append(".");
                }
            }

            return finalIp.ToString();
        }

        /// <summary>
        /// Execute an executable programme
        /// </summary>
        /// <param name="filename">name of executable file</param>
        /// <param name="args">arguments</param>
        /// <param name="result">execution result</param>
        /// <returns>exit code of the executable, -1 if not executed</returns>
        public static int ExecuteCommand(string filename, string args, out string result)
        {
            // Same as the four-argument overload with waitForExit false, which that overload does
            // not read.
            return ExecuteCommand(filename, args, false, out result);
        }

        /// <summary>
        /// Execute an executable programme
        /// </summary>
        /// <param name="filename">name of executable file</param>
        /// <param name="args">arguments</param>
        /// <param name="waitForExit">kept for callers: the exit code is always waited for once the output is read</param>
        /// <param name="result">execution result</param>
        /// <returns>exit code of the executable, -1 if not executed</returns>
        public static int ExecuteCommand(string filename, string args, bool waitForExit, out string result)
        {
            try
            {
                result = string.Empty;
                Process cmdProc = new Process();

                // Disable the use of shell. Also, specifically IGNORE the Windows shell. This makes execution of the "arp" command work.
                // http://stackoverflow.com/questions/7450372/redirectstandardoutput-for-process-start-not-working-for-arp-command
                cmdProc.StartInfo.UseShellExecute = false;

                // Do not show a console window
                cmdProc.StartInfo.CreateNoWindow = true;

                // File or commands to invoke
                cmdProc.StartInfo.FileName = filename;

                // Commands or arguments
                cmdProc.StartInfo.Arguments = args;

                // Redirect the output
                cmdProc.StartInfo.RedirectStandardOutput = true;
                // ASCII decoding turns any byte above 127 in the output into '?'.
                cmdProc.StartInfo.StandardOutputEncoding = Encoding.ASCII;

                // Redirect the error output
                cmdProc.StartInfo.RedirectStandardError = true;
                // Standard error is read in the background and dropped, so it is not part of
                // result and a command that writes much of it is not blocked.
                cmdProc.StartInfo.StandardErrorEncoding = Encoding.ASCII;

                // Execute the command
                cmdProc.Start();
                cmdProc.BeginErrorReadLine();

                // The output is read before the wait, so a command that writes more than the pipe
                // holds is not blocked. The output closes just before the process ends, so
                // ExitCode is read only after the exit.
                result = cmdProc.StandardOutput.ReadToEnd();
                cmdProc.WaitForExit();
                int exitCode = cmdProc.ExitCode;
                cmdProc.Dispose();
                return exitCode;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing executable, returns -1 with the exception message
                // in place of the output.
                result = ex.Message;
                return -1;
            }
        }

        public static string FormatPingResult(long result)
        {
            // For example, 12 gives "12 ms".
            return result.ToString() + " ms";
        }

        /// <summary>
        /// Convert distance in meter to distance in feet
        /// </summary>
        /// <param name="meter">distance in meters</param>
        /// <returns>distance in feet</returns>
        public static double MeterToFeet(double meter)
        {
            // 1 ft = 0.3048 m. Therefore, 1 m = (1/0.3048) ft = 3.28083989501312 ft
            return meter * 3.28083989501312;
        }

        /// <summary>
        /// Get the degree:minute:second from a double value acquired from latitude and longitude
        /// </summary>
        /// <param name="value">double value of latitude or longitude</param>
        /// <param name="isLatitude">if value is a latitude</param>
        /// <param name="sign">whether to display the "-" sign for negative values</param>
        /// <returns>string object containing the latitude and/or longitude</returns>
        public static string DegreeToDegreeMinSec(double value, bool isLatitude, bool sign)
        {
            // Treating degrees as hours lets TimeSpan split the fraction into minutes, seconds and
            // milliseconds, so 10.25 gives 10 hours 15 minutes and the text "10° 15' 0\"".
            TimeSpan time = TimeSpan.FromHours(Math.Abs(value));
            // TotalHours is used rather than Hours, so degrees of 24 and above are kept: 120.5
            // gives 120, not 0.
            int deg = (int)(Math.Sign(value) * Math.Floor(time.TotalHours));
            int min = time.Minutes;
            double sec = time.Seconds + (double)time.Milliseconds / 1000;

            string nsew = string.Empty;
            if (!sign)
            {
                if (isLatitude)
                {
                    if (value < 0)
                    {
                        nsew = " S";
                    }
                    else
                    {
                        nsew = " N";
                    }
                }
                else
                {
                    if (value < 0)
                    {
                        nsew = " W";
                    }
                    else
                    {
                        nsew = " E";
                    }
                }
            }

            // With sign, a negative value shows its sign before the degree, e.g. "-33° 30' 0\"" and
            // "-0° 30' 0\"" for -0.5. Without it, the degree is shown unsigned and a hemisphere
            // letter is added: "33° 30' 0\" S" for -33.5 and "33° 30' 0\" N" for 33.5.
            string result = (sign && value < 0 ? "-" : string.Empty) + Math.Abs(deg) + "° " + min + "' " + DoubleToStr(sec, 2) + "\"" + nsew;
            return result;
        }

        /// <summary>
        /// Format a double value based on the specified number of decimals, to 
        /// string. The actual return value will be a string.
        /// </summary>
        /// <param name="number">non-negative double representing the number to be formatted</param>
        /// <param name="decimals">non-negative integer representing the number of decimal places</param>
        /// <returns>string representing the formatted number</returns>
        public static string DoubleToStr(double number, int decimals)
        {
            // The en-US culture always puts a '.' before the decimals, whatever the current
            // culture. Math.Round rounds halves to even, so 2.5 with 0 decimals gives "2", and
            // trailing zeros are not padded, so 3.10 shows as "3.1".
            return Math.Round(number, decimals).ToString(new CultureInfo("en-US"));
        }

        /// <summary>
        /// This function will map an byte array containing alphabetic hexadecimal digits to
        /// the corresponding alphabetic text within a string
        /// </summary>
        /// <param name="data">reference to the input array containing the alphabetic hexadecimal digits</param>
        /// <returns>a string object containing the decoded text</returns>
        public static string ByteArrayHexToString(byte[] data)
        {
            // First convert HEX bytes to string.
            UnicodeEncoding encoding = new UnicodeEncoding(false, true, true);
            // The bytes are read as little-endian UTF-16 text of dash-separated hex numbers, and
            // invalid byte sequences throw.
            string[] strRadioIDSplit = encoding.GetString(data).Split('-');
            StringBuilder sb = new StringBuilder(strRadioIDSplit.Length);
            int curDigit = 0;
            foreach (string hexDigit in strRadioIDSplit)
            {
                // Each part becomes one character, so the text "41-42-00" gives "AB". An empty
                // part makes int.Parse throw.
                curDigit = int.Parse(hexDigit, System.Globalization.NumberStyles.HexNumber);
                // Zero values are skipped, so padding does not appear in the result.
                if (curDigit != 0)
                {
                    sb.Append((char)curDigit);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// This method will check whether the current application is running on a Mono VM
        /// </summary>
        /// <returns>True, if running on Mono VM, false otherwise</returns>
        public static bool IsApplicationRunningOnMono()
        {
            // Counts modules of processes named "mono" whose file name ends with this assembly's
            // module name. A single match is enough to return true.
            int instancesOfMono = 0;
            Process[] processes = Process.GetProcessesByName("mono");
            string currentProcessName = Assembly.GetExecutingAssembly().ManifestModule.Name;

            // Now check whether the "mono" instance loaded currentApplication
            for (int i = 0; i <= processes.GetUpperBound(0); i++)
            {
                // Check whether a loaded assembly ends with the specified string
                foreach(ProcessModule module in processes[i].Modules)
                {
                    if (module.FileName.EndsWith(currentProcessName))
                    {
                        instancesOfMono++;
                    }
                }
            }

            return (instancesOfMono > 0);
        }

        /// <summary>
        /// Form a timer-based string to display on the disconnect radio
        /// prompt.
        /// </summary>
        /// <param name="time">the time in seconds to be formatted</param>
        /// <returns>a string formatted with the time.</returns>
        public static string FormatTime(int time)
        {
            // Same as the two-argument overload with displayZero false, so zero gives an empty
            // string.
            return FormatTime(time, false);
        }

        /// <summary>
        /// Form a timer-based string to display on the disconnect radio
        /// prompt.
        /// </summary>
        /// <param name="time">the time in seconds to be formatted</param>
        /// <param name="displayZero">whether or not 0 should be displayed</param>
        /// <returns>a string formatted with the time.</returns>
        public static string FormatTime(int time, bool displayZero)
        {
            // The value is split into minutes, seconds and milliseconds, with the minutes padded
            // to three digits, the seconds to two and the milliseconds to three.
            string formatTimerString = "{0} {1}.{2}";
            bool negTime = time < 0;
            if (negTime)
            {
                time *= -1;
            }

            // The sign has already been removed at this point, so zero is the only case handled
            // here.
            if (time == 0)
            {
                // Time is 0, display if desired.
                if (displayZero)
                {
                    int zero = 0;
                    return String.Format(formatTimerString, zero.ToString("D3"), zero.ToString("D2"), zero.ToString("D3"));
                }
                else
                {
                    return String.Empty;
                }
            }

            string timeStr = string.Empty;
            int sec = 0;
            int msec = 0;
            int min = 0;

            // Values from 1000 upward are split into seconds and milliseconds, so 1500 gives "000
            // 01.500". Minutes are taken out only once there are 60 seconds or more.
            if (time > 999)
            {
                sec = time / 1000;
                msec = time % 1000;
                if (sec >= 60)
                {
                    min = sec / 60;
                    sec -= (60 * min);
                }
            }
            else
            {
                // Below 1000, only milliseconds are shown, so 999 gives "000 00.999".
                msec = time;
            }


            // The sign goes before the minutes, so -75250 gives "-001 15.250" and -5000 gives
            // "-000 05.000".
            if (negTime)
            {
                formatTimerString = "-" + formatTimerString;
            }

            // D3 sets a minimum width, so 1000 minutes or more show with more than three digits.
            timeStr = String.Format(formatTimerString, min.ToString("D3"), sec.ToString("D2"), msec.ToString("D3"));
            return timeStr;
        }

        /// <summary>
        /// Parses hex text such as "0a 1B" into bytes after removing spaces and uppercasing, which
        /// gives { 0x0A, 0x1B }. Input that fails the checks returns null instead of throwing.
        /// </summary>
        public static byte[] StringToHexVal(string line)
        {
            int i = 0;
            int j = 0;
            byte[] bHex = null;
            line = line.Replace(" ", "").ToUpper();
            // At least four digits are required, so the result always holds at least two bytes.
            if (line.Length % 2 == 0 && line.Length >= 4 && ValidHex(line))
            {
                bHex = new byte[line.Length / 2];
                for (i = 0, j = 0; i < bHex.Length; i++, j += 2)
                {
                    // The high digit is shifted into the top four bits: "1B" gives (1 << 4) + 11 =
                    // 27.
                    bHex[i] = (byte)((GetHexVal(line[j]) << 4) + (GetHexVal(line[j + 1])));
                }
            }
            return bHex;
        }

        /// <summary>
        /// Bytes 1 and 2 hold a big-endian count, and the expected total length is twice that count
        /// plus three. The result is true when data holds at least that many bytes.
        /// </summary>
        public static bool ValidAudioPayload(ref int length, byte[] data)
        {
            bool retVal = false;
            int len = 0;
            if (data.Length > 3)
            {
                // Calculate the voice length
                int value = (data[1] << 8) + data[2];
                // For example, data[1] = 0x01 and data[2] = 0x00 give a count of 256 and an
                // expected length of 515.
                len = value * 2 + 3;
                if (len <= data.Length)
                {
                    retVal = true;
                }
            }
            // length is set even when the result is false: to the computed length, or to 0 when
            // data has three bytes or fewer.
            length = len;
            return retVal;
        }
    }
}
