/*
 * Maps rows of quote data by venue and date into TsQuotesByPlaceAndDate records, one for each
 * dictionary. The constructor pulls every column by its key through the SheetData helpers. For
 * each column it picks a nullable int, nullable double, date string or plain string reader. Parse
 * applies the constructor across a result set. GetFieldsForRequest supplies the field list sent
 * with the request, and it returns one fixed entry instead of the constructor's keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Setters are private and only the constructor assigns them, so a record never changes after
    /// it is built from its row.
    /// </summary>
    public class TsQuotesByPlaceAndDate: SheetData
    {
        /// <summary>
        /// Id is the only column read as a plain int; every other numeric property can hold null.
        /// </summary>
        public int Id { get; private set; }
        public int? TradingGroundId { get; private set; }
        public int? EmissionId { get; private set; }
        /// <summary>
        /// Dates are kept as strings from GetValueAsDateString, not as DateTime values, so sorting
        /// or comparing them depends on that string format.
        /// </summary>
        public string Date { get; private set; }
        public int? BoardId { get; private set; }
        public double? BuyingQuote { get; private set; }
        public double? SellingQuote { get; private set; }
        public double? BidAskSpread { get; private set; }
        public double? MidPrice { get; private set; }
        public double? OpenPrice { get; private set; }
        public double? MinPrice { get; private set; }
        public double? MaxPrice { get; private set; }
        public double? LastPrice { get; private set; }
        public double? AvarPrice { get; private set; }
        public double? MarketPrice { get; private set; }
        public double? MarketPrice2 { get; private set; }
        public double? AdmittedQuote { get; private set; }
        public double? LegalClosePrice { get; private set; }
        public double? IndicativePrice { get; private set; }
        public string IndicativePriceType { get; private set; }
        public double? Overturn { get; private set; }
        public int? AgreementNumber { get; private set; }
        public double? Volume { get; private set; }
        public double? ClearanceProfitEffect { get; private set; }
        public double? YtmBid { get; private set; }
        public double? YtmOffer { get; private set; }
        public double? YtmClose { get; private set; }
        public double? YtmLast { get; private set; }
        public double? Nkd { get; private set; }
        public double? Dur { get; private set; }
        public double? DurMod { get; private set; }
        public string OfferDate { get; private set; }
        public double? OfferProfitEffect { get; private set; }
        public double? YtoBid { get; private set; }
        public double? YtoOffer { get; private set; }
        public double? YtoClose { get; private set; }
        public double? YtoLast { get; private set; }
        public double? DurTo { get; private set; }
        public double? DurModTo { get; private set; }
        public double? GSpread { get; private set; }
        public double? TSpread { get; private set; }
        public int? TSpreadBenchmark { get; private set; }
        public string BoardName { get; private set; }
        public string TradingGroundName { get; private set; }
        public string Document { get; private set; }
        public string ISINCode { get; private set; }
        public string ISINCode144a { get; private set; }
        public string StateRegNumber { get; private set; }
        public double? EmissionCouponRate { get; private set; }
        public string MaturityDate { get; private set; }
        public int? CurrencyId { get; private set; }
        public string CurrencyName { get; private set; }
        public string TSpreadBenchmarkDocument { get; private set; }

        /// <summary>
        /// Each assignment looks up one key, and the key text must match the service's column name
        /// exactly. For example, "marketprice" has no underscore while "indicative_price" does, so
        /// copying the pattern from a neighbouring line can look up a different key.
        /// </summary>
        public TsQuotesByPlaceAndDate(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            TradingGroundId = GetValueAsIntOrNull(ref data, "trading_ground_id");
            EmissionId = GetValueAsIntOrNull(ref data, "emission_id");
            // The date, offer_date and maturity_date columns go through the date string reader
            // rather than GetValueAsString.
            Date = GetValueAsDateString(ref data, "date");
            BoardId = GetValueAsIntOrNull(ref data, "board_id");
            BuyingQuote = GetValueAsDoubleOrNull(ref data, "buying_quote");
            SellingQuote = GetValueAsDoubleOrNull(ref data, "selling_quote");
            BidAskSpread = GetValueAsDoubleOrNull(ref data, "bid_ask_spread");
            MidPrice = GetValueAsDoubleOrNull(ref data, "mid_price");
            OpenPrice = GetValueAsDoubleOrNull(ref data, "open_price");
            MinPrice = GetValueAsDoubleOrNull(ref data, "min_price");
            MaxPrice = GetValueAsDoubleOrNull(ref data, "max_price");
            LastPrice = GetValueAsDoubleOrNull(ref data, "last_price");
            AvarPrice = GetValueAsDoubleOrNull(ref data, "avar_price");
            // These keys, like admittedquote and legalcloseprice below, are written without
            // underscores, unlike most others in this row.
            MarketPrice = GetValueAsDoubleOrNull(ref data, "marketprice");
            MarketPrice2 = GetValueAsDoubleOrNull(ref data, "marketprice2");
            AdmittedQuote = GetValueAsDoubleOrNull(ref data, "admittedquote");
            LegalClosePrice = GetValueAsDoubleOrNull(ref data, "legalcloseprice");
            IndicativePrice = GetValueAsDoubleOrNull(ref data, "indicative_price");
            // The type label that goes with IndicativePrice is text and is read as a plain string.
            IndicativePriceType = GetValueAsString(ref data, "indicative_price_type");
            Overturn = GetValueAsDoubleOrNull(ref data, "overturn");
            AgreementNumber = GetValueAsIntOrNull(ref data, "agreement_number");
            Volume = GetValueAsDoubleOrNull(ref data, "volume");
            ClearanceProfitEffect = GetValueAsDoubleOrNull(ref data, "clearance_profit_effect");
            YtmBid = GetValueAsDoubleOrNull(ref data, "ytm_bid");
            YtmOffer = GetValueAsDoubleOrNull(ref data, "ytm_offer");
            YtmClose = GetValueAsDoubleOrNull(ref data, "ytm_close");
            YtmLast = GetValueAsDoubleOrNull(ref data, "ytm_last");
            Nkd = GetValueAsDoubleOrNull(ref data, "nkd");
            Dur = GetValueAsDoubleOrNull(ref data, "dur");
            DurMod = GetValueAsDoubleOrNull(ref data, "dur_mod");
            OfferDate = GetValueAsDateString(ref data, "offer_date");
            OfferProfitEffect = GetValueAsDoubleOrNull(ref data, "offer_profit_effect");
            YtoBid = GetValueAsDoubleOrNull(ref data, "yto_bid");
            YtoOffer = GetValueAsDoubleOrNull(ref data, "yto_offer");
            YtoClose = GetValueAsDoubleOrNull(ref data, "yto_close");
            YtoLast = GetValueAsDoubleOrNull(ref data, "yto_last");
            DurTo = GetValueAsDoubleOrNull(ref data, "dur_to");
            DurModTo = GetValueAsDoubleOrNull(ref data, "dur_mod_to");
            GSpread = GetValueAsDoubleOrNull(ref data, "g_spread");
            TSpread = GetValueAsDoubleOrNull(ref data, "t_spread");
            // The benchmark is read as a nullable int id; its document text comes separately from
            // t_spread_benchmark_document at the end of the constructor.
            TSpreadBenchmark = GetValueAsIntOrNull(ref data, "t_spread_benchmark");
            BoardName = GetValueAsString(ref data, "board_name");
            TradingGroundName = GetValueAsString(ref data, "trading_ground_name");
            Document = GetValueAsString(ref data, "document");
            ISINCode = GetValueAsString(ref data, "isin_code");
            ISINCode144a = GetValueAsString(ref data, "isin_code_144a");
            StateRegNumber = GetValueAsString(ref data, "state_reg_number");
            EmissionCouponRate = GetValueAsDoubleOrNull(ref data, "emission_coupon_rate");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            // CurrencyId is a nullable int here, whereas WatchlistEmissionSortByStatus keeps its
            // currency_id as a string, so code that joins the two must convert one side.
            CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
            CurrencyName = GetValueAsString(ref data, "currency_name");
            TSpreadBenchmarkDocument = GetValueAsString(ref data, "t_spread_benchmark_document");
        }

        /// <summary>
        /// Returns a one-element array holding a fixed entry instead of the constructor's key list;
        /// editing the constructor does not change what this requests.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            var fields = new string[1];

            fields[0] = "0";

            return fields;
        }

        /// <summary>
        /// Null input gives null, not an empty list, and an empty list gives an empty list.
        /// Otherwise each dictionary becomes one record in the same order, built eagerly by ToList
        /// so all rows are read before returning.
        /// </summary>
        public static List<TsQuotesByPlaceAndDate> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new TsQuotesByPlaceAndDate(c)).ToList();
        }
    }
}
