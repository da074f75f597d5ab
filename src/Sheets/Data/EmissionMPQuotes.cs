/*
 * Converts rows of quote data for an issue into read-only objects. Each row holds an issuer id and
 * name, a date, ask, bid and last prices, and the matching yields. The array from
 * GetFieldsForRequest decides which columns come back, and Parse runs the constructor on each row.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionMPQuotes : SheetData
    {
        public int EmitentId { get; private set; }
        public string NameOfEmitent { get; private set; }
        public string Date { get; private set; }
        /// <summary>
        /// Prices and yields are nullable doubles, so a quote that fills only some sides leaves the
        /// others unset.
        /// </summary>
        public double? Ask { get; private set; }
        public double? Bid { get; private set; }
        public double? Last { get; private set; }
        public double? YieldAsk { get; private set; }
        public double? YieldBid { get; private set; }
        public double? YieldLast { get; private set; }

        public EmissionMPQuotes(Dictionary<string, string> data)
        {
            EmitentId = GetValueAsInt(ref data, "emitent_id");
            NameOfEmitent = GetValueAsString(ref data, "name_of_emitent");
            Date = GetValueAsDateString(ref data, "date");
            Ask = GetValueAsDoubleOrNull(ref data, "ask");
            Bid = GetValueAsDoubleOrNull(ref data, "bid");
            Last = GetValueAsDoubleOrNull(ref data, "last");
            YieldAsk = GetValueAsDoubleOrNull(ref data, "yield_ask");
            YieldBid = GetValueAsDoubleOrNull(ref data, "yield_bid");
            YieldLast = GetValueAsDoubleOrNull(ref data, "yield_last");
        }

        public static string[] GetFieldsForRequest()
        {
            // Bid is listed before ask here, while the constructor reads ask first. This makes no
            // difference, because each value is fetched by its key.
            string[] fieldsForRequest =
            {
                "emitent_id",
                "name_of_emitent",
                "date",
                "bid",
                "ask",
                "last",
                "yield_bid",
                "yield_ask",
                "yield_last"
            };


            return fieldsForRequest;
        }


        public static List<EmissionMPQuotes> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionMPQuotes(c)).ToList();
        }
    }
}
