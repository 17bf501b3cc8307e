using System;
using System.Globalization;
using System.Text;

namespace Perversy
{
    public class PUtils
    {
        /// <summary>
        /// 7za's output is read with Encoding.Default. On Windows 7za writes the OEM code page, so the
        /// line is turned back into its bytes and read again as OEM, as Win32's OemToChar does.
        /// Elsewhere 7za writes the same encoding that was read, so the line is returned unchanged.
        /// A null line stays null, which ends the callers' read loops.
        /// </summary>
        public static string OemToChar(string s)
        {
            if (s == null || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return s;
            Encoding oem = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
            return oem.GetString(Encoding.Default.GetBytes(s));
        }

        /// <summary>
        /// 7za lists a time in local time with the UTC offset in force now, while LastWriteTime uses
        /// the offset of its own date. This turns the second into the first: the time in UTC plus the
        /// offset now.
        /// </summary>
        public static DateTime Daylight2Time(DateTime d)
        {
            return d.ToUniversalTime() + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        }
    }
}
