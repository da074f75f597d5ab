/*
 * Builds Excel number format strings for cells. Most helpers delegate to ToNumeric, which joins a
 * grouped integer part, a fixed run of zeros after the decimal separator and a run of optional
 * digits. The other helpers return fixed date, time, text or empty formats.
 */
using System.Globalization;

namespace ZenteVex.Sheets.Helpers
{
    public static class CellFormat
    {
        private const int DefaultNumericLength = 6;

        /*
        * Блок 0 - используется для хранения значений типа – целые числа
        * Блок # - используется для отображения разрядов слева от разделителя разрядов. Отображает только значащие нули и не отображает дополнительные нули.
        * Блок , – разделитель разрядов.
        * Блок . – разделитель целой и дробной частей числа.
        */ 
        public static string ToDate(string dateFormat = "DD/MM/YYYY")
        {
            return dateFormat;
        }
        public static string ToDateTime(string dateFormat = "DD/MM/YYYY hh:mm")
        {
            return dateFormat;
        }

        public static string ToDefault()
        {
            return string.Empty;
        }

        public static string ToTime()
        {
            return "hh:mm";
        }

        public static string ToAnyString()
        {
            return "@";
        }

        private const int FixedZerosCount = 1;

        /// <summary>
        /// Without a culture, the result uses a comma between digit groups and a period before the
        /// fraction. With a culture, that culture's group separator goes between the groups and its
        /// decimal separator goes before the fraction. With the default arguments (6 digits, 1
        /// fixed) the result is ###,###,###,##0.0#####.
        /// </summary>
        public static string ToNumeric(int maxDigitsCount = DefaultNumericLength, int fixedZerosCount = FixedZerosCount, CultureInfo cultureInfo = null) //Числа
        {
            var digitsCount = string.Empty;
            var decimalSeparator = ",";
            var numberGroupSeparator = ".";

            if (cultureInfo != null)
            {
                decimalSeparator = cultureInfo.NumberFormat.NumberGroupSeparator;
                numberGroupSeparator = cultureInfo.NumberFormat.NumberDecimalSeparator;
            }
            var format = "###" + decimalSeparator + "###" + decimalSeparator + "###" + decimalSeparator + "##0";

            // The fixed zeros are capped at the total digit count, so ToNumeric(2, 5) gives two
            // zeros and no optional digits.
            if (fixedZerosCount > maxDigitsCount)
            {
                fixedZerosCount = maxDigitsCount;
            }

            // A digit count of zero or below leaves only the integer part. This is how
            // ToIntNumeric gets ###,###,###,##0.
            if (maxDigitsCount >= 1)
            {
                var zerosStr = new string('0', fixedZerosCount);
                format += numberGroupSeparator + zerosStr;
                int digitsPointsCount = maxDigitsCount - fixedZerosCount;
                if (digitsPointsCount > 0)
                {
                    digitsCount = new string('#', digitsPointsCount);
                }
            }
            return format + digitsCount;
        }

        public static string ToMinimumNumeric(int fixedZerosCount = FixedZerosCount, CultureInfo cultureInfo = null)
        {
            return ToNumeric(DefaultNumericLength, fixedZerosCount, cultureInfo);
        }

        public static string ToFixedNumeric(int digitsCount = FixedZerosCount, CultureInfo cultureInfo = null)
        {
            return ToNumeric(digitsCount, digitsCount, cultureInfo);
        }
        public static string ToIntNumeric(CultureInfo cultureInfo = null)
        {
            return ToNumeric(0, FixedZerosCount, cultureInfo: cultureInfo);
        }

        public static string ToTotalNumeric(CultureInfo cultureInfo = null)
        {
            // Gives fourteen decimal places with the first one fixed: 0 followed by thirteen #
            // signs after the separator.
            return ToNumeric(14, FixedZerosCount, cultureInfo);
        }

        /// <summary>
        /// Appends a percent sign, so ToPercent(2) gives ###,###,###,##0.00%.
        /// </summary>
        public static string ToPercent(int digitsCount = FixedZerosCount, CultureInfo cultureInfo = null)
        {
            return ToNumeric(digitsCount, digitsCount, cultureInfo) + "%";
        }

    }
}
