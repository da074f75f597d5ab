/*
 * Maps rows of a user's watchlist into WatchlistEmissionSortByStatus records. Each record combines
 * one bond issue's reference data, its issuer, the venue, the latest trading figures and ratings,
 * plus the quantity, price and buy date columns. The constructor reads every column by key through
 * the SheetData helpers and stores it in a property that nothing else assigns. Parse maps a whole
 * result set the same way. Most keys carry a "wl." prefix and a few do not, so keys must be copied
 * exactly. GetFieldsForRequest returns one fixed entry rather than these keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Setters are private and only the constructor assigns them, so each record is a fixed
    /// snapshot of one row.
    /// </summary>
    public class WatchlistEmissionSortByStatus: SheetData
    {
        /// <summary>
        /// Id is the only column read as a non-nullable int; every other numeric property can hold
        /// null.
        /// </summary>
        public int Id { get; private set; }
        public int? EmissionId { get; private set; }
        public int? PlaceId { get; private set; }
        public int? User { get; private set; }
        public string GroupName { get; private set; }
        /// <summary>
        /// DeltaYieldEff and DeltaIndicativePrice are nullable doubles taken straight from the row;
        /// nothing in this class computes them from the current and previous trading values.
        /// </summary>
        public double? DeltaYieldEff { get; private set; }
        public double? DeltaIndicativePrice { get; private set; }
        /// <summary>
        /// Date and PrevDate both come from GetValueAsDateString and are kept as strings, not
        /// DateTime values.
        /// </summary>
        public string Date { get; private set; }
        public string PrevDate { get; private set; }
        public int? EmissionStatusId { get; private set; }
        public int? EmissionKindId { get; private set; }
        public int? EmissionEmitentCountryId { get; private set; }
        public int? EmissionEmitentId { get; private set; }
        public int? EmitentId { get; private set; }
        public double? EmissionIntegralMultiple { get; private set; }
        public double? EmissionNearestCuponRate { get; private set; }
        public double? EmissionNearestCuponSum { get; private set; }
        /// <summary>
        /// EmissionNearestCuponDate and EmissionNearestOffert are both read through the date string
        /// reader, even though the second name has no Date in it.
        /// </summary>
        public string EmissionNearestCuponDate { get; private set; }
        public string EmissionNearestOffert { get; private set; }
        public double? EmissionNominalPrice { get; private set; }
        public double? EmissionOutstandingNominalPrice { get; private set; }
        public string EmissionMaturityDate { get; private set; }
        public string EmissionCurrencyName { get; private set; }
        public string EmissionISINCode { get; private set; }
        public string EmissionStateRegNumber { get; private set; }
        public string EmissionEmitentName { get; private set; }
        /// <summary>
        /// Many text columns come in three forms: a base name plus ENG and RUS variants read from
        /// keys ending in _eng and _rus. All three are filled independently, so any of them may be
        /// null while the others are set.
        /// </summary>
        public string EmissionEmitentNameENG { get; private set; }
        public string EmissionEmitentNameRUS { get; private set; }
        public string NumberOfEmission { get; private set; }
        public string NumberOfEmissionENG { get; private set; }
        public string NumberOfEmissionRUS { get; private set; }
        public string EmissionEmitentCountryName { get; private set; }
        public string EmissionEmitentCountryNameENG { get; private set; }
        public string EmissionEmitentCountryNameRUS { get; private set; }
        public string EmissionKindName { get; private set; }
        public string EmissionKindNameENG { get; private set; }
        public string EmissionKindNameRUS { get; private set; }
        public string EmissionStatusName { get; private set; }
        public string EmissionStatusNameENG { get; private set; }
        public string EmissionStatusNameRUS { get; private set; }
        /// <summary>
        /// TradingsId and TradingsPrevId are nullable ints read from separate keys, so either can
        /// be null on its own.
        /// </summary>
        public int? TradingsId { get; private set; }
        public int? TradingsPrevId { get; private set; }
        public double? TradingsAdmittedquote { get; private set; }
        public double? TradingsAvarPrice { get; private set; }
        public double? TradingsBuyingQuote { get; private set; }
        /// <summary>
        /// Duration and modified duration come from separate keys, wl.tradings_duration and
        /// wl.tradings_modified_duration, and each is read independently.
        /// </summary>
        public double? TradingsDuration { get; private set; }
        public double? TradingsIndicativePrice { get; private set; }
        public double? TradingsIndicativeYield { get; private set; }
        public double? TradingsLegalcloseprice { get; private set; }
        public double? TradingsMarketprice { get; private set; }
        public double? TradingsModifiedDuration { get; private set; }
        public double? TradingsNkd { get; private set; }
        public double? TradingsSellingQuote { get; private set; }
        public string TradingsIndicativePriceType { get; private set; }
        public string TradingsIndicativeYieldType { get; private set; }
        public string PlaceName { get; private set; }
        public string PlaceNameENG { get; private set; }
        public string PlaceNameRUS { get; private set; }
        /// <summary>
        /// All rating properties are plain strings; the numbers in the RatingEmitentNational names
        /// come straight from their key names and are not interpreted anywhere in this class.
        /// </summary>
        public string EmitentMaxratingsMsfForeignCurrency { get; private set; }
        public string EmitentMaxratingsMsfLocalCurrency { get; private set; }
        public string RatingEmitentNational1202 { get; private set; }
        public string RatingEmitentNational56707 { get; private set; }
        public string RatingEmitentNational59095 { get; private set; }
        public string RatingEmitentNational132465 { get; private set; }
        /// <summary>
        /// From here to IndicativePriceCurrency, the properties are read from keys without the wl.
        /// prefix.
        /// </summary>
        public string CbLink { get; private set; }
        /// <summary>
        /// Quantity is a double rather than an int, so it can hold a fractional amount.
        /// </summary>
        public double? Quantity { get; private set; }
        public double? UserPrice { get; private set; }
        public string BuyDate { get; private set; }
        /// <summary>
        /// CurrencyId is a string here, read with GetValueAsString, whereas TsQuotesByPlaceAndDate
        /// reads its currency_id as int?, so code that compares the two must convert.
        /// </summary>
        public string CurrencyId { get; private set; }
        public double? IndicativePriceUSD { get; private set; }
        public double? IndicativePriceCurrency { get; private set; }
        public double? TradingsMinPrice { get; private set; }
        public double? TradingsMaxPrice { get; private set; }
        public double? TradingsOpenPrice { get; private set; }
        public double? TradingsMarketprice2 { get; private set; }
        public double? TradingsOverturn { get; private set; }
        public int? TradingsAgreementNumber { get; private set; }
        public double? TradingsConvexity { get; private set; }
        /// <summary>
        /// The issuer branch and the issue-level ratings that follow mirror the issuer-level rating
        /// properties above, with emission in place of emitent in both name and key.
        /// </summary>
        public string EmissionEmitentBranch { get; private set; }
        public string EmissionMaxratingsMsfForeignCurrency { get; private set; }
        public string EmissionMaxratingsMsfLocalCurrency { get; private set; }
        public string RatingEmissionNational1202 { get; private set; }
        public string RatingEmissionNational56707 { get; private set; }
        public string RatingEmissionNational59095 { get; private set; }
        public string RatingEmissionNational132465 { get; private set; }
        public double? YtmBid { get; private set; }
        public double? YtmOffer { get; private set; }
        public double? YtoBid { get; private set; }
        public double? YtoOffer { get; private set; }

        /// <summary>
        /// Assignments follow the property order, and each key string must match the service column
        /// exactly. The wl. prefix is part of the key, so dropping or adding it looks up a
        /// different column.
        /// </summary>
        public WatchlistEmissionSortByStatus(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "wl.id");
            EmissionId = GetValueAsIntOrNull(ref data, "wl.emission_id");
            PlaceId = GetValueAsIntOrNull(ref data, "wl.place_id");
            // The user and group_name keys have no wl. prefix, unlike the ids around them.
            User = GetValueAsIntOrNull(ref data, "user");
            GroupName = GetValueAsString(ref data, "group_name");
            DeltaYieldEff = GetValueAsDoubleOrNull(ref data, "wl.delta_yield_eff");
            DeltaIndicativePrice = GetValueAsDoubleOrNull(ref data, "wl.delta_indicative_price");
            DeltaIndicativePrice = GetValueAsDoubleOrNull(ref data, "wl.delta_indicative_price");
            Date = GetValueAsDateString(ref data, "wl.date");
            PrevDate = GetValueAsDateString(ref data, "wl.prev_date");
            EmissionStatusId = GetValueAsIntOrNull(ref data, "wl.emission_status_id");
            EmissionKindId = GetValueAsIntOrNull(ref data, "wl.emission_kind_id");
            EmissionEmitentCountryId = GetValueAsIntOrNull(ref data, "wl.emission_emitent_country_id");
            EmissionEmitentId = GetValueAsIntOrNull(ref data, "wl.emission_emitent_id");
            EmitentId = GetValueAsIntOrNull(ref data, "wl.emitent_id");
            EmissionIntegralMultiple = GetValueAsDoubleOrNull(ref data, "wl.emission_integral_multiple");
            EmissionNearestCuponRate = GetValueAsDoubleOrNull(ref data, "wl.emission_nearest_cupon_rate");
            EmissionNearestCuponSum = GetValueAsDoubleOrNull(ref data, "wl.emission_nearest_cupon_sum");
            EmissionNearestCuponDate = GetValueAsDateString(ref data, "wl.emission_nearest_cupon_date");
            EmissionNearestOffert = GetValueAsDateString(ref data, "wl.emission_nearest_offert");
            EmissionNominalPrice = GetValueAsDoubleOrNull(ref data, "wl.emission_nominal_price");
            EmissionOutstandingNominalPrice = GetValueAsDoubleOrNull(ref data, "wl.emission_outstanding_nominal_price");
            EmissionMaturityDate = GetValueAsDateString(ref data, "wl.emission_maturity_date");
            EmissionCurrencyName = GetValueAsString(ref data, "wl.emission_currency_name");
            EmissionISINCode = GetValueAsString(ref data, "wl.emission_isin_code");
            EmissionStateRegNumber = GetValueAsString(ref data, "wl.emission_state_reg_number");
            EmissionEmitentName = GetValueAsString(ref data, "wl.emission_emitent_name");
            EmissionEmitentNameENG = GetValueAsString(ref data, "wl.emission_emitent_name_eng");
            EmissionEmitentNameRUS = GetValueAsString(ref data, "wl.emission_emitent_name_rus");
            NumberOfEmission = GetValueAsString(ref data, "wl.number_of_emission");
            NumberOfEmissionENG = GetValueAsString(ref data, "wl.number_of_emission_eng");
            NumberOfEmissionRUS = GetValueAsString(ref data, "wl.number_of_emission_rus");
            EmissionEmitentCountryName = GetValueAsString(ref data, "wl.emission_emitent_country_name");
            EmissionEmitentCountryNameENG = GetValueAsString(ref data, "wl.emission_emitent_country_name_eng");
            EmissionEmitentCountryNameRUS = GetValueAsString(ref data, "wl.emission_emitent_country_name_rus");
            EmissionKindName = GetValueAsString(ref data, "wl.emission_kind_name");
            EmissionKindNameENG = GetValueAsString(ref data, "wl.emission_kind_name_eng");
            EmissionKindNameRUS = GetValueAsString(ref data, "wl.emission_kind_name_rus");
            EmissionStatusName = GetValueAsString(ref data, "wl.emission_status_name");
            EmissionStatusNameENG = GetValueAsString(ref data, "wl.emission_status_name_eng");
            EmissionStatusNameRUS = GetValueAsString(ref data, "wl.emission_status_name_rus");
            TradingsId = GetValueAsIntOrNull(ref data, "wl.tradings_id");
            TradingsPrevId = GetValueAsIntOrNull(ref data, "wl.tradings_prev_id");
            TradingsAdmittedquote = GetValueAsDoubleOrNull(ref data, "wl.tradings_admittedquote");
            TradingsAvarPrice = GetValueAsDoubleOrNull(ref data, "wl.tradings_avar_price");
            TradingsBuyingQuote = GetValueAsDoubleOrNull(ref data, "wl.tradings_buying_quote");
            TradingsDuration = GetValueAsDoubleOrNull(ref data, "wl.tradings_duration");
            TradingsIndicativePrice = GetValueAsDoubleOrNull(ref data, "wl.tradings_indicative_price");
            TradingsIndicativeYield = GetValueAsDoubleOrNull(ref data, "wl.tradings_indicative_yield");
            TradingsLegalcloseprice = GetValueAsDoubleOrNull(ref data, "wl.tradings_legalcloseprice");
            TradingsMarketprice = GetValueAsDoubleOrNull(ref data, "wl.tradings_marketprice");
            TradingsModifiedDuration = GetValueAsDoubleOrNull(ref data, "wl.tradings_modified_duration");
            TradingsNkd = GetValueAsDoubleOrNull(ref data, "wl.tradings_nkd");
            TradingsSellingQuote = GetValueAsDoubleOrNull(ref data, "wl.tradings_selling_quote");
            TradingsIndicativePriceType = GetValueAsString(ref data, "wl.tradings_indicative_price_type");
            TradingsIndicativeYieldType = GetValueAsString(ref data, "wl.tradings_indicative_yield_type");
            PlaceName = GetValueAsString(ref data, "wl.place_name");
            PlaceNameENG = GetValueAsString(ref data, "wl.place_name_eng");
            PlaceNameRUS = GetValueAsString(ref data, "wl.place_name_rus");
            // The rating assignments are split over two lines only for length; they are plain
            // string reads like the rest.
            EmitentMaxratingsMsfForeignCurrency =
                GetValueAsString(ref data, "wl.emitent_maxratings_msf_foreign_currency");
            EmitentMaxratingsMsfLocalCurrency =
                GetValueAsString(ref data, "wl.emitent_maxratings_msf_local_currency");
            RatingEmitentNational1202 = GetValueAsString(ref data, "wl.rating_emitent_national_1202");
            RatingEmitentNational56707 = GetValueAsString(ref data, "wl.rating_emitent_national_56707");
            RatingEmitentNational59095 = GetValueAsString(ref data, "wl.rating_emitent_national_59095");
            RatingEmitentNational132465 = GetValueAsString(ref data, "wl.rating_emitent_national_132465");
            // This block reads the keys without a prefix: cb_link, quantity, user_price, buy_date,
            // currency_id and the two indicative_price columns. Adding wl. to any of them would
            // look up a different key.
            CbLink = GetValueAsString(ref data, "cb_link");
            Quantity = GetValueAsDoubleOrNull(ref data, "quantity");
            UserPrice = GetValueAsDoubleOrNull(ref data, "user_price");
            BuyDate = GetValueAsDateString(ref data, "buy_date");
            CurrencyId = GetValueAsString(ref data, "currency_id");
            IndicativePriceUSD = GetValueAsDoubleOrNull(ref data, "indicative_price_usd");
            IndicativePriceCurrency = GetValueAsDoubleOrNull(ref data, "indicative_price_currency");
            // More wl.tradings_ columns continue the earlier trading block but are read here,
            // after the unprefixed ones; their position in the constructor has no effect on the
            // values.
            TradingsMinPrice = GetValueAsDoubleOrNull(ref data, "wl.tradings_min_price");
            TradingsMaxPrice = GetValueAsDoubleOrNull(ref data, "wl.tradings_max_price");
            TradingsOpenPrice = GetValueAsDoubleOrNull(ref data, "wl.tradings_open_price");
            TradingsMarketprice2 = GetValueAsDoubleOrNull(ref data, "wl.tradings_marketprice2");
            TradingsOverturn = GetValueAsDoubleOrNull(ref data, "wl.tradings_overturn");
            // The agreement number is the one trading figure read as a nullable int rather than a
            // double.
            TradingsAgreementNumber = GetValueAsIntOrNull(ref data, "wl.tradings_agreement_number");
            TradingsConvexity = GetValueAsDoubleOrNull(ref data, "wl.tradings_convexity");
            EmissionEmitentBranch = GetValueAsString(ref data, "wl.emission_emitent_branch");
            // Issue-level ratings use keys that swap emitent for emission, matching the
            // issuer-level keys read earlier.
            EmissionMaxratingsMsfForeignCurrency =
                GetValueAsString(ref data, "wl.emission_maxratings_msf_foreign_currency");
            EmissionMaxratingsMsfLocalCurrency =
                GetValueAsString(ref data, "wl.emission_maxratings_msf_local_currency");
            RatingEmissionNational1202 = GetValueAsString(ref data, "wl.rating_emission_national_1202");
            RatingEmissionNational56707 = GetValueAsString(ref data, "wl.rating_emission_national_56707");
            RatingEmissionNational59095 = GetValueAsString(ref data, "wl.rating_emission_national_59095");
            RatingEmissionNational132465 = GetValueAsString(ref data, "wl.rating_emission_national_132465");
            // The four yield columns close the row and are nullable doubles like the other trading
            // figures.
            YtmBid = GetValueAsDoubleOrNull(ref data, "wl.ytm_bid");
            YtmOffer = GetValueAsDoubleOrNull(ref data, "wl.ytm_offer");
            YtoBid = GetValueAsDoubleOrNull(ref data, "wl.yto_bid");
            YtoOffer = GetValueAsDoubleOrNull(ref data, "wl.yto_offer");
        }

        /// <summary>
        /// Returns a one-element array with a fixed entry, not the keys listed in the constructor;
        /// adding a property and its constructor read does not change this list.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            var fields = new string[1];

            fields[0] = "0";

            return fields;
        }

        /// <summary>
        /// Null input returns null rather than an empty list. Otherwise each dictionary becomes one
        /// record, in order, and ToList builds them all before returning.
        /// </summary>
        public static List<WatchlistEmissionSortByStatus> Parse(List<Dictionary<string, string>> data)
        {
            return data?.Select(c => new WatchlistEmissionSortByStatus(c)).ToList();
        }
    }
}
