/*
 * Conversions of the service's values: numbers written with a point or a comma, and dates sent as
 * Unix timestamps (seconds, UTC). Each Try method gives false, and leaves a default result, for a
 * value it cannot read.
 */
using System;
using System.Globalization;

namespace ZenteVex.Libs
{
    public static class Utils
    {
        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static bool TryConvertToDouble(string value, out double result)
        {
            result = 0;
            if (string.IsNullOrWhiteSpace(value))
                return false;

            return double.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Число строкой в формате текущей культуры, как его прочтёт Excel; нечисло остаётся как есть
        /// </summary>
        public static string ToDoubleString(this string value, string format = null)
        {
            return TryConvertToDouble(value, out double result) ? result.ToString(format, CultureInfo.CurrentCulture) : value;
        }

        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            return _epoch.AddSeconds(unixTimeStamp);
        }

        public static bool TryConvertUnixTimeStampToDateTime(string unixTimeStamp, out DateTime result)
        {
            result = default(DateTime);
            if (!TryConvertToDouble(unixTimeStamp, out double seconds))
                return false;

            result = UnixTimeStampToDateTime(seconds);
            return true;
        }

        public static bool TryConvertUnixTimeStampToDateTimeAndFormat(string unixTimeStamp, out string result, string format)
        {
            result = null;
            if (!TryConvertUnixTimeStampToDateTime(unixTimeStamp, out DateTime date))
                return false;

            return TryDateFormat(date, format, out result);
        }

        public static bool TryDateFormat(DateTime date, string format, out string result)
        {
            try
            {
                result = date.ToString(format, CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                result = null;
                return false;
            }
        }

        /// <summary>
        /// Дата из метки Unix в формате yyyy-MM-dd; значение, которое не читается как метка, остаётся как есть
        /// </summary>
        public static string UnixTimeStampToMySqlFormat(string unixTimeStamp)
        {
            return TryConvertUnixTimeStampToDateTimeAndFormat(unixTimeStamp, out string result, "yyyy-MM-dd") ? result : unixTimeStamp;
        }

        /// <summary>
        /// Дата из метки Unix или из текста даты
        /// </summary>
        public static bool TryParseAsDateTime(string value, out DateTime result)
        {
            return TryConvertUnixTimeStampToDateTime(value, out result)
                || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }

        public static string FirstCharToUpper(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value.Substring(1);
        }
    }
}
