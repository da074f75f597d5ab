/*
 * Maps a bond row from an emission list into a record like the watchlist row, with nullable ids,
 * an added duration, and yield-curve name and color fields. The constructor reads snake_case keys,
 * and Parse returns one record per row, or null for a null list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class BondmapListEmission : SheetData
    {
        /// <summary>
        /// Ids are nullable here and read with the OrNull helper, so a row may carry no emission or
        /// place id.
        /// </summary>
        public int? EmissionId { get; private set; }
        public int? PlaceId { get; private set; }
        public string Date { get; private set; }
        public double? IndicativePrice { get; private set; }
        public string IndicativePriceType { get; private set; }
        public double? IndicativeYield { get; private set; }
        public string IndicativeYieldType { get; private set; }
        public double? Nkd { get; private set; }
        public double? Dur { get; private set; }
        public double? DurTo { get; private set; }
        public double? Duration { get; private set; }
        public string ISINCode { get; private set; }
        public string MaturityDate { get; private set; }
        public string OffertDate { get; private set; }
        public string TradingGroundName { get; private set; }
        public string Document { get; private set; }
        public string CurrencyName { get; private set; }
        /// <summary>
        /// YieldCurvesName and YieldCurvesColor are kept as plain strings; nothing here checks or
        /// converts the color text.
        /// </summary>
        public string YieldCurvesName { get; private set; }
        public string YieldCurvesColor { get; private set; }

        public BondmapListEmission(Dictionary<string, string> data)
        {
            EmissionId = GetValueAsIntOrNull(ref data, "emission_id");
            PlaceId = GetValueAsIntOrNull(ref data, "place_id");
            Date = GetValueAsDateString(ref data, "date");
            IndicativePrice = GetValueAsDoubleOrNull(ref data, "indicative_price");
            IndicativePriceType = GetValueAsString(ref data, "indicative_price_type");
            IndicativeYield = GetValueAsDoubleOrNull(ref data, "indicative_yield");
            IndicativeYieldType = GetValueAsString(ref data, "indicative_yield_type");
            Nkd = GetValueAsDoubleOrNull(ref data, "nkd");
            Dur = GetValueAsDoubleOrNull(ref data, "dur");
            DurTo = GetValueAsDoubleOrNull(ref data, "dur_to");
            // Duration is read from its own "duration" key, separate from the "dur" and "dur_to"
            // values above it.
            Duration = GetValueAsDoubleOrNull(ref data, "duration");
            ISINCode = GetValueAsString(ref data, "isin_code");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            OffertDate = GetValueAsDateString(ref data, "offert_date");
            TradingGroundName = GetValueAsString(ref data, "trading_ground_name");
            Document = GetValueAsString(ref data, "document");
            CurrencyName = GetValueAsString(ref data, "currency_name");
            YieldCurvesName = GetValueAsString(ref data, "yield_curves_name");
            YieldCurvesColor = GetValueAsString(ref data, "yield_curves_color");
        }

        /// <summary>
        /// Unlike the other records, this list does not name the keys the constructor reads; it
        /// holds one literal entry, so the constructor's keys cannot be taken from it.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            return new[] { "0" };
        }

        public static List<BondmapListEmission> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new BondmapListEmission(c)).ToList();
        }
    }
}
