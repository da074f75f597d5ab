/*
 * Builds the strings assigned to an Excel Range.NumberFormat. Date, time, text and percent formats
 * come back as fixed or passed-in strings. All numeric formats go through ToNumeric, which joins a
 * grouped integer part with a block of required zeros and optional '#' digits after the separator.
 * The other numeric helpers are presets over ToNumeric's two counts and the optional culture that
 * supplies the separators.
 */
using System;
using System.Globalization;

namespace ZenteVex.Sheets.Helpers
{
    public static class CellFormatHelper
    {
        /// <summary>
        /// Default total of fraction digits for ToNumeric and ToMinimumNumeric.
        /// </summary>
        private const int DefaultNumericLength = 6;
        /// <summary>
        /// Default count of required fraction zeros. ToNumeric also compares maxDigitsCount against
        /// it to decide whether any fraction part is written, and ToPercent adds one to it for its
        /// default of two digits.
        /// </summary>
        private const int FixedZerosCount = 1;

        /// <summary>
        /// Получить формат даты, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="dateFormat">Формат выводимой строки с объекта DateTime</param>
        /// <returns>Формат даты</returns>
        public static string ToDate(string dateFormat = "DD/MM/YYYY")
        {
            // The argument comes back unchanged, so the caller's string must already be in Excel's
            // format syntax.
            return dateFormat;
        }

        /// <summary>
        /// Получить формат даты и времени, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="dateFormat">Формат выводимой строки с объекта DateTime</param>
        /// <returns>Формат даты и время</returns>
        public static string ToDateTime(string dateFormat = "DD/MM/YYYY hh:mm")
        {
            return dateFormat;
        }

        /// <summary>
        /// Получить дефолтный формат, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <returns>Дефолтный формат</returns>
        public static string ToDefault()
        {
            return string.Empty;
        }

        /// <summary>
        /// Получить формат времени, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <returns>Формат времени</returns>
        public static string ToTime()
        {
            return "hh:mm";
        }

        /// <summary>
        /// Получить формат любой строки, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <returns>Формат любой строки</returns>
        public static string ToAnyString()
        {
            return "@";
        }

        /// <summary>
        /// Получить формат числового значения, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="maxDigitsCount">Максимальное количество цифр, включая разряд после запятой</param>
        /// <param name="fixedZerosCount">Минимальное количество цифр после запяток, например, maxDigitsCount = 1, то 0,0</param>
        /// <param name="cultureInfo">Культура чисел, содержит данные о разделителе и символе групировки</param>
        /// <returns>Формат числового значения</returns>
        public static string ToNumeric(int maxDigitsCount = DefaultNumericLength, int fixedZerosCount = FixedZerosCount,
                                        CultureInfo cultureInfo = null)
        {
            // Holds the optional '#' digits. It stays empty when no fraction part is written or
            // when every fraction digit is a required zero.
            string sharp = string.Empty;

            // Without a culture, the group separator is a space and the decimal separator is a
            // dot. With a culture, both come from its NumberFormat.
            string nfgs = " ";
            string nfds = ".";
            if (cultureInfo != null)
            {
                nfgs = cultureInfo.NumberFormat.NumberGroupSeparator;
                nfds = cultureInfo.NumberFormat.NumberDecimalSeparator;
            }

            // Four groups of three digits; only the last digit is a forced 0, so a zero value
            // still shows "0".
            string kernelPattern = "###" + nfgs + "###" + nfgs + "###" + nfgs + "##0";

            // Clamps the required zeros so the optional count below cannot go negative. For
            // example, ToIntNumeric passes 0 and 1, and the required zeros become 0.
            if (fixedZerosCount > maxDigitsCount)
            {
                fixedZerosCount = maxDigitsCount;
            }

            // Any maxDigitsCount of 1 or more writes a separator and a fraction, while 0 or less
            // leaves only the integer pattern. A negative fixedZerosCount with maxDigitsCount of 1
            // or more makes the string constructor throw ArgumentOutOfRangeException.
            if (maxDigitsCount >= FixedZerosCount)
            {
                string fixedZeros = new string('0', fixedZerosCount);
                kernelPattern += nfds + fixedZeros;

                // Example with the defaults and no culture: 6 total and 1 required gives 5
                // optional '#', so the result is "### ### ### ##0.0#####".
                int sharpsCount = maxDigitsCount - fixedZerosCount;
                if (sharpsCount > 0)
                {
                    sharp = new string('#', sharpsCount);
                }
            }

            string fullPattern = kernelPattern + sharp;
            return fullPattern;
        }

        /// <summary>
        /// Получить формат минимального числового значения, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="fixedZerosCount">Минимальное количество цифр после запяток, например, maxDigitsCount = 1, то 0,0</param>
        /// <param name="cultureInfo">Культура чисел, содержит данные о разделителе и символе групировки</param>
        /// <returns>Формат числового значения</returns>
        public static string ToMinimumNumeric(int fixedZerosCount = FixedZerosCount, CultureInfo cultureInfo = null)
        {
            return ToNumeric(DefaultNumericLength, fixedZerosCount, cultureInfo);
        }

        /// <summary>
        /// Получить формат числового значения, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="digitsCount">Количество цифр после запятой</param>
        /// <param name="cultureInfo">Культура чисел, содержит данные о разделителе и символе групировки</param>
        /// <returns>Формат числового значения</returns>
        public static string ToFixedNumeric(int digitsCount = FixedZerosCount, CultureInfo cultureInfo = null)
        {
            // Both counts are equal, so every fraction digit is required: 2 gives "### ### ###
            // ##0.00" with no culture.
            return ToNumeric(digitsCount, digitsCount, cultureInfo);
        }

        /// <summary>
        /// Получить формат числового значения, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="cultureInfo">Культура чисел, содержит данные о разделителе и символе групировки</param>
        /// <returns>Формат числового значения</returns>
        public static string ToIntNumeric(CultureInfo cultureInfo = null)
        {
            // A total of 0 takes the no-fraction branch of ToNumeric, giving "### ### ### ##0"
            // with no culture.
            return ToNumeric(0, FixedZerosCount, cultureInfo);
        }

        /// <summary>
        /// Получить формат числового значения, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="cultureInfo">Культура чисел, содержит данные о разделителе и символе групировки</param>
        /// <returns>Формат числового значения</returns>
        public static string ToTotalNumeric(CultureInfo cultureInfo = null)
        {
            // Gives one required zero and 13 optional '#' after the separator.
            return ToNumeric(14, FixedZerosCount, cultureInfo);
        }

        /// <summary>
        /// Получить процентный формат, передавать в Range.NumberFormat = ...
        /// </summary>
        /// <param name="digitsCount">Количество цифр после запятой</param>
        /// <param name="decimalSeparator">Разделитель для дробных чисел</param>
        public static string ToPercent(int digitsCount = FixedZerosCount + 1, string decimalSeparator = ",")
        {
            // The interpolated {0} is the literal digit 0, so the defaults give "0,00%". The
            // separator is passed in, not taken from a culture as in the numeric helpers.
            return $"{0}{decimalSeparator}{new string('0', digitsCount)}%";
        }
    }
}
