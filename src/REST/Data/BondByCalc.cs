/*
 * Maps one calculated-analytics row per bond and date into nullable numbers and strings, and lists
 * the same keys for the request. Unlike the other records, the service keys here match the
 * property names exactly, including their PascalCase. Parse builds one record per row, and each
 * constructor call reads every key from that row alone, so records share no state.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Numbers use nullable types so a record can hold no value for a figure; which inputs yield
    /// null is decided by the SheetData helpers.
    /// </summary>
    public class BondByCalc : SheetData
    {
        /// <summary>
        /// Date goes through the date-string helper, unlike PutCallDate and PutCallDateVrf below,
        /// which are read with the plain string helper.
        /// </summary>
        public string Date { get; private set; }
        public int? EmissionId { get; private set; }
        public double? CleanPricePercent { get; private set; }
        public double? CleanPriceCurrency { get; private set; }
        public double? DirtyPricePercent { get; private set; }
        public double? DirtyPriceCurrency { get; private set; }
        public double? OutstandingNominal { get; private set; }
        public double? CurrentCouponSum { get; private set; }
        /// <summary>
        /// The put/call fields form a group: a date, a second date read from "PutCallDateVrf", and
        /// a type given both as an id and as a name.
        /// </summary>
        public string PutCallDate { get; private set; }
        public string PutCallDateVrf { get; private set; }
        public int? PutCallTypeId { get; private set; }
        public string PutCallTypeName { get; private set; }
        public double? ACI { get; private set; }
        public double? YTMeff { get; private set; }
        public double? YTOeff { get; private set; }
        public double? CY { get; private set; }
        public double? ACY { get; private set; }
        public double? DurationToMaturityDays { get; private set; }
        public double? DurationToPutCallDays { get; private set; }
        public double? ModifiedDurationToMaturity { get; private set; }
        public double? ModifiedDurationToPutCall { get; private set; }
        public double? PVBPToMaturity { get; private set; }
        public double? PVBPToPutCall { get; private set; }
        public double? ConvexityToMaturity { get; private set; }
        public double? ConvexityToPutCall { get; private set; }
        public double? GSpread { get; private set; }
        public double? TSpread { get; private set; }
        /// <summary>
        /// TSpreadBenchmark holds the benchmark's id and TSpreadBenchmarkName its display name;
        /// they are read from separate keys, so nothing here ties them together.
        /// </summary>
        public int? TSpreadBenchmark { get; private set; }
        public string TSpreadBenchmarkName { get; private set; }
        /// <summary>
        /// The three coupon-day counts are whole numbers read with the integer helper, while
        /// year-based measures such as YearsToMaturity are doubles.
        /// </summary>
        public int? CurrentCouponDayCount { get; private set; }
        public int? CurrentCouponDaysFromStart { get; private set; }
        public int? CurrentCouponDaysToEnd { get; private set; }
        public double? YearsToMaturity { get; private set; }
        public double? YTMnom { get; private set; }
        public double? YTMsimple { get; private set; }
        public double? YTOnom { get; private set; }
        public double? YTOsimple { get; private set; }
        public double? DurationToMaturityYears { get; private set; }
        public double? DurationToPutCallYears { get; private set; }
        public double? YearsToPutCall { get; private set; }
        public double? ZSpreadGCurve { get; private set; }
        public double? ZSpreadSwap { get; private set; }
        /// <summary>
        /// Currency is an integer id and CurrencyName its text; both are requested and stored side
        /// by side.
        /// </summary>
        public int? Currency { get; private set; }
        public string CurrencyName { get; private set; }

        /// <summary>
        /// Each assignment reads one key from the row by exact name; a key spelled differently from
        /// the service's leaves that property at whatever the helper returns for an absent key.
        /// </summary>
        public BondByCalc(Dictionary<string, string> data)
        {
            Date = GetValueAsDateString(ref data, "Date");
            EmissionId = GetValueAsIntOrNull(ref data, "EmissionId");
            CleanPricePercent = GetValueAsDoubleOrNull(ref data, "CleanPricePercent");
            CleanPriceCurrency = GetValueAsDoubleOrNull(ref data, "CleanPriceCurrency");
            DirtyPricePercent = GetValueAsDoubleOrNull(ref data, "DirtyPricePercent");
            DirtyPriceCurrency = GetValueAsDoubleOrNull(ref data, "DirtyPriceCurrency");
            OutstandingNominal = GetValueAsDoubleOrNull(ref data, "OutstandingNominal");
            CurrentCouponSum = GetValueAsDoubleOrNull(ref data, "CurrentCouponSum");
            PutCallDate = GetValueAsString(ref data, "PutCallDate");
            PutCallDateVrf = GetValueAsString(ref data, "PutCallDateVrf");
            PutCallTypeId = GetValueAsIntOrNull(ref data, "PutCallTypeId");
            PutCallTypeName = GetValueAsString(ref data, "PutCallTypeName");
            ACI = GetValueAsDoubleOrNull(ref data, "ACI");
            YTMeff = GetValueAsDoubleOrNull(ref data, "YTMeff");
            YTOeff = GetValueAsDoubleOrNull(ref data, "YTOeff");
            CY = GetValueAsDoubleOrNull(ref data, "CY");
            ACY = GetValueAsDoubleOrNull(ref data, "ACY");
            DurationToMaturityDays = GetValueAsDoubleOrNull(ref data, "DurationToMaturityDays");
            DurationToPutCallDays = GetValueAsDoubleOrNull(ref data, "DurationToPutCallDays");
            ModifiedDurationToMaturity = GetValueAsDoubleOrNull(ref data, "ModifiedDurationToMaturity");
            ModifiedDurationToPutCall = GetValueAsDoubleOrNull(ref data, "ModifiedDurationToPutCall");
            PVBPToMaturity = GetValueAsDoubleOrNull(ref data, "PVBPToMaturity");
            PVBPToPutCall = GetValueAsDoubleOrNull(ref data, "PVBPToPutCall");
            ConvexityToMaturity = GetValueAsDoubleOrNull(ref data, "ConvexityToMaturity");
            ConvexityToPutCall = GetValueAsDoubleOrNull(ref data, "ConvexityToPutCall");
            GSpread = GetValueAsDoubleOrNull(ref data, "GSpread");
            TSpread = GetValueAsDoubleOrNull(ref data, "TSpread");
            TSpreadBenchmark = GetValueAsIntOrNull(ref data, "TSpreadBenchmark");
            TSpreadBenchmarkName = GetValueAsString(ref data, "TSpreadBenchmarkName");
            CurrentCouponDayCount = GetValueAsIntOrNull(ref data, "CurrentCouponDayCount");
            CurrentCouponDaysFromStart = GetValueAsIntOrNull(ref data, "CurrentCouponDaysFromStart");
            CurrentCouponDaysToEnd = GetValueAsIntOrNull(ref data, "CurrentCouponDaysToEnd");
            YearsToMaturity = GetValueAsDoubleOrNull(ref data, "YearsToMaturity");
            YTMnom = GetValueAsDoubleOrNull(ref data, "YTMnom");
            YTMsimple = GetValueAsDoubleOrNull(ref data, "YTMsimple");
            YTOnom = GetValueAsDoubleOrNull(ref data, "YTOnom");
            YTOsimple = GetValueAsDoubleOrNull(ref data, "YTOsimple");
            DurationToMaturityYears = GetValueAsDoubleOrNull(ref data, "DurationToMaturityYears");
            DurationToPutCallYears = GetValueAsDoubleOrNull(ref data, "DurationToPutCallYears");
            YearsToPutCall = GetValueAsDoubleOrNull(ref data, "YearsToPutCall");
            ZSpreadGCurve = GetValueAsDoubleOrNull(ref data, "ZSpreadGCurve");
            ZSpreadSwap = GetValueAsDoubleOrNull(ref data, "ZSpreadSwap");
            Currency = GetValueAsIntOrNull(ref data, "Currency");
            CurrencyName = GetValueAsString(ref data, "CurrencyName");
        }

        /// <summary>
        /// Order and spelling here mirror the constructor's keys; adding a property means adding
        /// its key both here and in the constructor, or it will either not be requested or not be
        /// read.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            return new[]
            {
                "Date", "EmissionId", "CleanPricePercent", "CleanPriceCurrency", "DirtyPricePercent", "DirtyPriceCurrency",
                "OutstandingNominal", "CurrentCouponSum", "PutCallDate", "PutCallDateVrf", "PutCallTypeId", "PutCallTypeName", "ACI",
                "YTMeff", "YTOeff", "CY", "ACY", "DurationToMaturityDays", "DurationToPutCallDays", "ModifiedDurationToMaturity",
                "ModifiedDurationToPutCall", "PVBPToMaturity", "PVBPToPutCall", "ConvexityToMaturity", "ConvexityToPutCall", "GSpread",
                "TSpread", "TSpreadBenchmark", "TSpreadBenchmarkName", "CurrentCouponDayCount", "CurrentCouponDaysFromStart", "CurrentCouponDaysToEnd",
                "YearsToMaturity", "YTMnom", "YTMsimple", "YTOnom", "YTOsimple", "DurationToMaturityYears", "DurationToPutCallYears", "YearsToPutCall",
                "ZSpreadGCurve", "ZSpreadSwap", "Currency", "CurrencyName"
            };
        }

        public static List<BondByCalc> Parse(List<Dictionary<string, string>> data)
        {
            // Returns null for a null list, otherwise one record per row, in the rows' order.
            return data?.Select(c => new BondByCalc(c)).ToList();
        }
    }
}
