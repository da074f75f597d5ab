/*
 * Extends EmissionTSQuotes with real-time quote fields. The base constructor reads the row first.
 * This constructor then reads its own keys and writes Date, TradingGroundId and the indicative
 * yields, so its values replace any that the base set. GetFieldsForRequest appends this class's
 * keys to the base list, so one request covers both.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    public class EmissionRealtimeTSQuotes : EmissionTSQuotes
    {
        public int PlaceId { get; protected set; }
        public double? YTOBid { get; protected set; }
        public double? YTOOffer { get; protected set; }
        public double? YTMBid { get; protected set; }
        public double? YTMOffer { get; protected set; }
        public string QuotationDateTime { get; protected set; }

        public EmissionRealtimeTSQuotes(Dictionary<string, string> data) : base(data)
        {
            PlaceId = GetValueAsInt(ref data, "place_id");

            YTOBid = GetValueAsDoubleOrNull(ref data, "yto_bid");
            YTOOffer = GetValueAsDoubleOrNull(ref data, "yto_offer");
            YTMBid = GetValueAsDoubleOrNull(ref data, "ytm_bid");
            YTMOffer = GetValueAsDoubleOrNull(ref data, "ytm_offer");

            QuotationDateTime = GetValueAsString(ref data, "quotation_datetime");

            // The raw quotation value is treated as a Unix timestamp. When it does not parse as a
            // number, 0 is used instead, so QuotationDateTime always ends up as a string in the
            // current culture's short date and time pattern.
            double quotationDateDouble;
            if (!Libs.Utils.TryConvertToDouble(QuotationDateTime, out quotationDateDouble))
            {
                quotationDateDouble = 0;
            }
            QuotationDateTime = Libs.Utils.UnixTimeStampToDateTime(quotationDateDouble).ToString("g");

            Date = QuotationDateTime;
            TradingGroundId = PlaceId;
            // Yield to offer is preferred and yield to maturity is the fallback. For example, with
            // YTOBid null and YTMBid 7.5, IndicativeYieldBid becomes 7.5.
            IndicativeYieldBid = YTOBid == null ? YTMBid : YTOBid;
            IndicativeYieldAsk = YTOOffer == null ? YTMOffer : YTOOffer;
        }

        public static string[] GetFieldsForRequest()
        {
            var fieldsForRequest = EmissionTSQuotes.GetFieldsForRequest().Concat(new string[]
            {
                "place_id",
                "quotation_datetime",
                "yto_bid",
                "ytm_bid",
                "yto_offer",
                "ytm_offer"
            }).ToArray();

            return fieldsForRequest;
        }

        /// <summary>
        /// Declared new to hide the base Parse, so calling Parse through this class returns the
        /// real-time type.
        /// </summary>
        public new static List<EmissionRealtimeTSQuotes> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionRealtimeTSQuotes(c)).ToList();
        }
    }
}
