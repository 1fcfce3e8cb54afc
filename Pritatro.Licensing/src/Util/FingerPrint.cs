/*
 * Derives a machine identifier by reading the processor id and BIOS serial number through WMI. It
 * hashes the combined text with MD5 and formats the 16-byte digest as uppercase hex. The result is
 * kept in a static field, and since the formatted hash is never empty, later calls return the
 * cached value.
 */
namespace Pritatro.Licensing.Util
{
    using System;
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;

    public class FingerPrint
    {
        private static String fingerPrint = string.Empty;
        public static String Value()
        {
            if (string.IsNullOrEmpty(fingerPrint))
            {
                // A missing value becomes an empty string, so the fixed labels are still hashed.
                // ASCII encoding turns any non-ASCII character into '?'.
                fingerPrint = GetHash("CPU >> " +  cpuId()  + "\nBIOS >> " + biosId()) ;
            }
            return fingerPrint;
        }

        private static String GetHash(string s)
        {
            MD5 sec = new MD5CryptoServiceProvider();
            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] bt = enc.GetBytes(s);
            return GetHexString(sec.ComputeHash(bt));
        }

        private static String GetHexString(byte[] bt)
        {
            string s = string.Empty;
            for (int i = 0; i<bt.Length;i++)
            {
                byte b = bt[i];
                int n, n1, n2;
                n = (int)b;
                n1 = n & 0x0F;
                n2 = (n >> 4) & 0x0F;
                if (n2 > 9)
                    s += ((char)(n2 - 10 + (int)'A')).ToString();
                else
                    s += n2.ToString();
                if (n1 > 9)
                    s += ((char)(n1 - 10 + (int)'A')).ToString();
                else
                    s += n1.ToString();
                // A dash follows every second byte except the last: bytes 3A F0 01 give "3AF0-01",
                // and a 16-byte digest gives eight groups of four digits.
                if ((i + 1) != bt.Length && (i + 1) % 2 == 0)
                    s += "-";
            }
            return s;
        }

        /// <summary>
        /// Returns the property of the first instance whose value converts to text. An exception,
        /// such as a null property value, is swallowed and the next instance is tried; the result
        /// is an empty string if none succeeds.
        /// </summary>
        private static String identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        private static string cpuId()
        {
            return FingerPrint.identifier("Win32_Processor", "ProcessorId");
        }

        private static string biosId()
        {
            return FingerPrint.identifier("Win32_BIOS", "SerialNumber");
        }
    }
}
