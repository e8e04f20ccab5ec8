/*
 * Date helpers: computes Easter Sunday for a year and converts a DateTime to Unix seconds or to
 * culture-specific short date and short date-time text.
 */
using System;
using System.Globalization;

namespace BrimeVo.Helpers.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Ostersonntag des Jahres (gregorianischer Kalender, Gaußsche Osterformel).
        /// </summary>
        public static DateTime Ostersonntag(int jahr)
        {
            // Example for 2024: a=10, b=20, c=24, g=6, h=4 and l=5, so m=0 and h+l-7m+114 = 123.
            // That gives month 123/31 = 3 and day 123 mod 31 + 1 = 31, which is 31 March.
            int a = jahr % 19;
            int b = jahr / 100;
            int c = jahr % 100;
            int d = b / 4;
            int e = b % 4;
            int f = (b + 8) / 25;
            int g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4;
            int k = c % 4;
            int l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451;
            int monat = (h + l - 7 * m + 114) / 31;
            int tag = (h + l - 7 * m + 114) % 31 + 1;
            return new DateTime(jahr, monat, tag);
        }

        public static long ToUnixTimeSeconds(this DateTime dateTime)
        {
            // ToUniversalTime treats a value of Unspecified kind as local time, so such a value is
            // shifted by the local offset before seconds since the Unix epoch are counted.
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        public static string ToShortDateString(this DateTime dateTime, CultureInfo culture)
        {
            // The standard "d" pattern here and "g" below follow the culture's order and
            // separators; de-DE, for example, gives day.month.year.
            return dateTime.ToString("d", culture);
        }

        public static string ToShortDateTimeString(this DateTime dateTime, CultureInfo culture)
        {
            return dateTime.ToString("g", culture);
        }
    }
}
