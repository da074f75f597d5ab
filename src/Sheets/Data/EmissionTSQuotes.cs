/*
 * Turns rows of string key-value pairs into typed quote records, one per row, each naming a
 * trading ground and a date. GetFieldsForRequest lists the same nine keys the constructor reads,
 * so the two must change together. Parse maps a whole result list and returns null for null input.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionTSQuotes : SheetData
    {
        /// <summary>
        /// Setters are protected so derived types can assign them; a missing or unparsable value
        /// gives 0 for the id, an empty string for text and null for each quote or yield.
        /// </summary>
        public int TradingGroundId { get; protected set; }
        public string TradingGroundName { get; protected set; }
        public string Date { get; protected set; }
        public double? BuyingQuote { get; protected set; }
        public double? SellingQuote { get; protected set; }
        public double? IndicativeYield { get; protected set; }
        public double? IndicativeYieldAsk { get; protected set; }
        public double? IndicativeYieldBid { get; protected set; }
        public double? IndicativePrice { get; protected set; }

        public EmissionTSQuotes(Dictionary<string, string> data)
        {
            TradingGroundId = GetValueAsInt(ref data, "trading_ground_id");
            TradingGroundName = GetValueAsString(ref data, "trading_ground_name");
            Date = GetValueAsDateString(ref data, "date");
            BuyingQuote = GetValueAsDoubleOrNull(ref data, "buying_quote");
            SellingQuote = GetValueAsDoubleOrNull(ref data, "selling_quote");
            IndicativeYield = GetValueAsDoubleOrNull(ref data, "indicative_yield");
            IndicativeYieldAsk = GetValueAsDoubleOrNull(ref data, "indicative_yield_ask");
            IndicativeYieldBid = GetValueAsDoubleOrNull(ref data, "indicative_yield_bid");
            IndicativePrice = GetValueAsDoubleOrNull(ref data, "indicative_price");
        }

        public static string[] GetFieldsForRequest()
        {
            return new[]
            {
                "trading_ground_id",
                "trading_ground_name",
                "date",
                "buying_quote",
                "selling_quote",
                "indicative_yield",
                "indicative_yield_ask",
                "indicative_yield_bid",
                "indicative_price"
            };
        }

        /// <summary>
        /// Each dictionary becomes one record in the same order; a null element reaches the
        /// constructor, where the helpers treat it as absent and produce an all-default record.
        /// </summary>
        public static List<EmissionTSQuotes> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null) return null;
            return data.Select(c => new EmissionTSQuotes(c)).ToList();
        }
    }
}
