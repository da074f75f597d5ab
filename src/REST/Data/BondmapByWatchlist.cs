/*
 * Maps one bond row from a watchlist into a record holding its ids, indicative price and yield
 * with their type labels, durations, ISIN, dates and venue. Keys are snake_case service names that
 * differ from the property names, so the constructor and GetFieldsForRequest must keep the same
 * spellings.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class BondmapByWatchlist : SheetData
    {
        /// <summary>
        /// EmissionId and PlaceId are plain ints read with the non-nullable helper, unlike the
        /// nullable ids in BondmapListEmission's otherwise similar row.
        /// </summary>
        public int EmissionId { get; private set; }
        public int PlaceId { get; private set; }
        public string Date { get; private set; }
        public double? IndicativePrice { get; private set; }
        public string IndicativePriceType { get; private set; }
        public double? IndicativeYield { get; private set; }
        public string IndicativeYieldType { get; private set; }
        public double? Nkd { get; private set; }
        public double? Dur { get; private set; }
        public double? DurTo { get; private set; }
        public string ISINCode { get; private set; }
        public string MaturityDate { get; private set; }
        public string OffertDate { get; private set; }
        public string TradingGroundName { get; private set; }
        public string Document { get; private set; }
        public string CurrencyName { get; private set; }

        public BondmapByWatchlist(Dictionary<string, string> data)
        {
            EmissionId = GetValueAsInt(ref data, "emission_id");
            PlaceId = GetValueAsInt(ref data, "place_id");
            // The three date keys use the date-string helper, so their format comes from SheetData
            // rather than straight from the service.
            Date = GetValueAsDateString(ref data, "date");
            IndicativePrice = GetValueAsDoubleOrNull(ref data, "indicative_price");
            IndicativePriceType = GetValueAsString(ref data, "indicative_price_type");
            IndicativeYield = GetValueAsDoubleOrNull(ref data, "indicative_yield");
            IndicativeYieldType = GetValueAsString(ref data, "indicative_yield_type");
            Nkd = GetValueAsDoubleOrNull(ref data, "nkd");
            Dur = GetValueAsDoubleOrNull(ref data, "dur");
            DurTo = GetValueAsDoubleOrNull(ref data, "dur_to");
            ISINCode = GetValueAsString(ref data, "isin_code");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            OffertDate = GetValueAsDateString(ref data, "offert_date");
            TradingGroundName = GetValueAsString(ref data, "trading_ground_name");
            Document = GetValueAsString(ref data, "document");
            CurrencyName = GetValueAsString(ref data, "currency_name");
        }

        public static string[] GetFieldsForRequest()
        {
            // Each entry here matches one key read in the constructor, in the same order; keep
            // both in step when adding a column.
            return new[] { "emission_id", "place_id", "date", "indicative_price", "indicative_price_type", "indicative_yield", "indicative_yield_type", "nkd", "dur", "dur_to", "isin_code", "maturity_date", "offert_date", "trading_ground_name", "document", "currency_name" };
        }

        public static List<BondmapByWatchlist> Parse(List<Dictionary<string, string>> data)
        {
            // Returns null for null input, otherwise one record per row.
            return data?.Select(c => new BondmapByWatchlist(c)).ToList();
        }
    }
}
