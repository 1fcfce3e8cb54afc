/*
 * Static, stateless helpers: a strict IPv4 string check, a meter-to-feet conversion, degree
 * formatting as degrees, minutes and seconds, a mapping from numeric LRRP and XNL_XCMP error codes
 * to resource text, and a Windows platform test. The degree formatter is the only method that
 * calls another, using DoubleToStr so its seconds print the same in every culture.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace SsInboundController
{
    public static class Util
    {
        public static bool IsValidIP(string addr)
        {
            bool result = false;

            try
            {
                IPAddress ipObj;
                // On a failed parse, null input included, ipObj is left null; reading
                // AddressFamily then throws and the catch leaves result false.
                IPAddress.TryParse(addr, out ipObj);

                if (ipObj.AddressFamily == AddressFamily.InterNetwork && // IPv4 only
                    ipObj.ToString().Equals(addr))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// The factor is 1 / 0.3048, so 1 m gives about 3.2808 ft and 100 m about 328.08 ft.
        /// </summary>
        public static double MeterToFeet(double meter)
        {
            return meter * 3.2808398950131233595800524934383;
        }

        /// <summary>
        /// With sign set, a negative value gets a leading '-' and no hemisphere letter; otherwise
        /// the absolute value is followed by N/S or E/W chosen by isLatitude. Example: -70.5 with
        /// sign false and isLatitude true gives 253800 s, so 70 degrees, 30 minutes, 0 seconds,
        /// printed as 70° 30' 0" S.
        /// </summary>
        public static string DegreeToDegreeMinSec(double value, bool isLatitude, bool sign)
        {
            // TotalHours: 2degress = TimeSpan.FromHours(2) = 02:00:00
            TimeSpan t = TimeSpan.FromSeconds(Math.Round(Math.Abs(value) * 3600, 2));

            // TotalHours is used instead of Hours because Hours wraps at 24, which would turn 70
            // degrees into 22.
            int degree = (int) (Math.Sign(value) * Math.Floor(t.TotalHours));
            int min = t.Minutes;
            // Rounded above to the hundredth of a second printed below, so 59.995 seconds carry
            // into the minutes instead of printing as 60.
            double sec = t.Seconds + t.Milliseconds/1000.0;

            string pmstring = string.Empty;

            // If we've got negative latitude (-70 "N") the display
            // would be 70 "N".
            if (!sign)
            {
                if (isLatitude)
                {
                    pmstring = (value < 0) ? " S" : " N";
                }
                else
                {
                    pmstring = (value < 0) ? " W" : " E";
                }                
            }
            
            // The seconds are rounded to 2 decimals and always printed with '.', whatever the
            // thread culture. The sign is written apart, since a value between -1 and 0 has 0
            // degrees.
            return (sign && value < 0 ? "-" : "") + Math.Abs(degree) + "° " + min + "' " + DoubleToStr(sec, 2) + "\"" + pmstring;
        }

        public static string DoubleToStr(double number, int decimals)
        {
            // en-US always writes '.' as the decimal separator; the default ToString drops
            // trailing zeros, so 12.50 prints as 12.5, and Math.Round sends exact midpoints to the
            // even digit.
            CultureInfo cInfo = new CultureInfo("en-US");
            return Math.Round(number, decimals).ToString(cInfo);
        }

        /// <summary>
        /// Turns an LRRP or XNL_XCMP error code into its resource text; any code not listed in the
        /// switch returns the fixed English "Unknown error." instead of a resource string.
        /// </summary>
        public static string ErrorMessage(int code)
        {
            string msg = "Unknown error.";

            switch (code)
            {
                case Constants.LRRP_INVALID_PARAMETER_ERROR:
                    msg = Properties.Resources.LRRP_INVALID_PARAMETER_ERROR;
                    break;
                case Constants.LRRP_NOT_CONNECTED_ERROR:
                    msg = Properties.Resources.LRRP_NOT_CONNECTED_ERROR;
                    break;
                case Constants.LRRP_MESSAGE_NOT_FOUND_ERROR:
                    msg = Properties.Resources.LRRP_MESSAGE_NOT_FOUND_ERROR;
                    break;
                case Constants.LRRP_SEND_IMMEDIATE_REQUEST_ERROR:
                    msg = Properties.Resources.LRRP_SEND_IMMEDIATE_REQUEST_ERROR;
                    break;
                case Constants.LRRP_SOCKET_SEND_DATA_ERROR:
                    msg = Properties.Resources.LRRP_SOCKET_SEND_DATA_ERROR;
                    break;
                case Constants.LRRP_MBXML_REPORT_UNKNOWN_ERROR:
                    msg = Properties.Resources.LRRP_MBXML_REPORT_UNKNOWN_ERROR;
                    break;
                case Constants.LRRP_GPS_SIGNAL_LOST:
                    msg = Properties.Resources.LRRP_GPS_SIGNAL_LOST;
                    break;
                case Constants.LRRP_UNKNOWN_ERROR:
                    msg = Properties.Resources.LRRP_UNKNOWN_ERROR;
                    break;
                case Constants.XNL_XCMP_UNKNOWN_ERROR:
                    msg = Properties.Resources.XNL_XCMP_UNKNOWN_ERROR;
                    break;
                case Constants.XNL_XCMP_INVALID_PARAMETER_ERROR:
                    msg = Properties.Resources.XNL_XCMP_INVALID_PARAMETER_ERROR;
                    break;
                case Constants.XNL_XCMP_RADIO_ALREADY_CONNECTED_ERROR:
                    msg = Properties.Resources.XNL_XCMP_RADIO_ALREADY_CONNECTED_ERROR;
                    break;
                case Constants.XNL_XCMP_CONNECTION_ERROR:
                    msg = Properties.Resources.XNL_XCMP_CONNECTION_ERROR;
                    break;
                case Constants.XNL_XCMP_NO_REPLY_ERROR:
                    msg = Properties.Resources.XNL_XCMP_NO_REPLY_ERROR;
                    break;
                case Constants.XNL_XCMP_RESPONSE_TIME_EXCEEDED:
                    msg = Properties.Resources.XNL_XCMP_RESPONSE_TIME_EXCEEDED;
                    break;
                case Constants.LRRP_CONNECTION_ERROR:
                    msg = Properties.Resources.LRRP_CONNECTION_ERROR;
                    break;
            }
            return msg;
        }

        public static bool IsWindows()
        {
            PlatformID platform = Environment.OSVersion.Platform;
            // Only the NT and 9x-family Windows IDs count; Unix, MacOSX, Win32S and WinCE all
            // return false.
            return platform == PlatformID.Win32Windows || platform == PlatformID.Win32NT;
        }
    }
}
