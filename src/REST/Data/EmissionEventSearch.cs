/*
 * Maps one bond event record from the data service onto typed properties that a worksheet row can
 * show. The record arrives as a dictionary from field name to text. GetFieldsForRequest gives the
 * field names to ask the service for, the answer is handed to Parse as a list of such
 * dictionaries, and Parse builds one EmissionEventSearch per dictionary. Each property is filled
 * once in the constructor through the inherited SheetData converters, and its setter is private,
 * so a row never changes after it is built. The request list and the constructor's keys have to be
 * kept in step by hand.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// One row of the event search; it adds no behaviour beyond the field mapping and relies on
    /// SheetData for every conversion from text to value.
    /// </summary>
    public class EmissionEventSearch : SheetData
    {
        /// <summary>
        /// Identifier fields are int? so that a record without a value can still be represented;
        /// the constructor fills them with GetValueAsIntOrNull.
        /// </summary>
        public int? EventId { get; private set; }
        public int? EmissionId { get; private set; }
        public int? EmitentCountryId { get; private set; }
        public int? EmissionCurrencyId { get; private set; }
        public int? OffertType { get; private set; }
        public int? CurrencyId { get; private set; }
        /// <summary>
        /// Dates are kept as strings produced by GetValueAsDateString rather than as DateTime
        /// values, so the row carries the text form the converter returns.
        /// </summary>
        public string EventDate { get; private set; }
        public string EventDate2 { get; private set; }
        public string MaturityDate { get; private set; }
        /// <summary>
        /// Prices, rates, sums and volumes are double? and come from GetValueAsDoubleOrNull, so a
        /// record may leave any of them empty.
        /// </summary>
        public double? OffertPrice { get; private set; }
        public double? FlowCuponRate { get; private set; }
        public double? FlowCuponSum { get; private set; }
        public double? FlowRedemtion { get; private set; }
        public double? RepurchasedAmount { get; private set; }
        public double? EmissionTapIssuesAmount { get; private set; }
        public double? NominalPrice { get; private set; }
        public double? AnnouncedVolumeNew { get; private set; }
        public double? OutstandingNominalPrice { get; private set; }
        public double? RemainingOutstandAmount { get; private set; }
        public double? InitialPlacementColume { get; private set; }
        public double? PlacedVolumeNew { get; private set; }
        public double? OutstandingVolume { get; private set; }
        /// <summary>
        /// Free-text fields such as names, codes and the document are taken as given through
        /// GetValueAsString.
        /// </summary>
        public string EventName { get; private set; }
        public string Bookrunners { get; private set; }
        public string OffertTypeName { get; private set; }
        public string Document { get; private set; }
        public string ISINCode { get; private set; }
        public string ISINCode144a { get; private set; }
        public string StateRegNumber { get; private set; }
        public string EmitentCountryName { get; private set; }
        public string EmitentName { get; private set; }
        public string KindName { get; private set; }
        public int? KindId { get; private set; }
        public string CurrencyName { get; private set; }
        /// <summary>
        /// Further date strings for the payment flow, the offer window and the order book,
        /// converted the same way as EventDate.
        /// </summary>
        public string FlowRecordDate { get; private set; }
        public string FlowActualPaymentDate { get; private set; }
        public string OffertDateOpen { get; private set; }
        public string OffertDateClose { get; private set; }
        public string OffertNoticePeriod { get; private set; }
        public string BookOpeningTime { get; private set; }
        public string BookClosingTime { get; private set; }
        /// <summary>
        /// Coupon and yield guidance ranges, with each bound kept separately as double?.
        /// </summary>
        public double? LowCouponGuidance { get; private set; }
        public double? HighCouponGuidance { get; private set; }
        public double? LowYieldGuidance { get; private set; }
        public double? HighYieldGuidance { get; private set; }
        public double? PriceOfPrimaryPlacing { get; private set; }
        public double? IncomeOfPrimaryPlacing { get; private set; }
        /// <summary>
        /// Default data: two dates, the unsettled amount as double? and two descriptive names.
        /// </summary>
        public string EmissionDefaultDate { get; private set; }
        public string EmissionDefaultActualDate { get; private set; }
        public double? EmissionDefaultUnsettledAmount { get; private set; }
        public string EmissionDefaultStatusName { get; private set; }
        public string EmissionDefaultReasonName { get; private set; }
        /// <summary>
        /// Rating and sector names, carried as plain strings.
        /// </summary>
        public string RatingScaleName { get; private set; }
        public string RatingScalePointName { get; private set; }
        public string RatingForecastName { get; private set; }
        public string EmitentBranchName { get; private set; }

        /// <summary>
        /// Reads every field by its service key name, so the order of these assignments does not
        /// matter and need not follow GetFieldsForRequest. Each key read here should also appear in
        /// the request list, or the record may not carry it. The converter chosen for each key
        /// decides the property's type: IntOrNull, DoubleOrNull, DateString or String.
        /// </summary>
        public EmissionEventSearch(Dictionary<string, string> data)
        {
            EventId = GetValueAsIntOrNull(ref data, "event_id");
            EmissionId = GetValueAsIntOrNull(ref data, "emission_id");
            EmitentCountryId = GetValueAsIntOrNull(ref data, "emitent_country_id");
            EmissionCurrencyId = GetValueAsIntOrNull(ref data, "emission_currency_id");
            OffertType = GetValueAsIntOrNull(ref data, "offert_type");
            CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
            EventDate = GetValueAsDateString(ref data, "event_date");
            EventDate2 = GetValueAsDateString(ref data, "event_date2");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            OffertPrice = GetValueAsDoubleOrNull(ref data, "offert_price");
            FlowCuponRate = GetValueAsDoubleOrNull(ref data, "flow_cupon_rate");
            FlowCuponSum = GetValueAsDoubleOrNull(ref data, "flow_cupon_sum");
            FlowRedemtion = GetValueAsDoubleOrNull(ref data, "flow_redemtion");
            RepurchasedAmount = GetValueAsDoubleOrNull(ref data, "repurchased_amount");
            EmissionTapIssuesAmount = GetValueAsDoubleOrNull(ref data, "emission_tap_issues_amount");
            NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price");
            AnnouncedVolumeNew = GetValueAsDoubleOrNull(ref data, "announced_volume_new");
            OutstandingNominalPrice = GetValueAsDoubleOrNull(ref data, "outstanding_nominal_price");
            RemainingOutstandAmount = GetValueAsDoubleOrNull(ref data, "remaining_outstand_amount");
            // The property name and the key differ here: InitialPlacementColume is filled from
            // "initial_placement_volume", so searching by the key will not find the property by
            // name.
            InitialPlacementColume = GetValueAsDoubleOrNull(ref data, "initial_placement_volume");
            PlacedVolumeNew = GetValueAsDoubleOrNull(ref data, "placed_volume_new");
            OutstandingVolume = GetValueAsDoubleOrNull(ref data, "outstanding_volume");
            EventName = GetValueAsString(ref data, "event_name");
            Bookrunners = GetValueAsString(ref data, "bookrunners");
            OffertTypeName = GetValueAsString(ref data, "offert_type_name");
            Document = GetValueAsString(ref data, "document");
            ISINCode = GetValueAsString(ref data, "isin_code");
            ISINCode144a = GetValueAsString(ref data, "isin_code_144a");
            StateRegNumber = GetValueAsString(ref data, "state_reg_number");
            EmitentCountryName = GetValueAsString(ref data, "emitent_country_name");
            EmitentName = GetValueAsString(ref data, "emitent_name");
            KindName = GetValueAsString(ref data, "kind_name");
            // KindId sits among the text fields but is still converted as an int? with
            // GetValueAsIntOrNull.
            KindId = GetValueAsIntOrNull(ref data, "kind_id");
            CurrencyName = GetValueAsString(ref data, "currency_name");
            FlowRecordDate = GetValueAsDateString(ref data, "flow_record_date");
            FlowActualPaymentDate = GetValueAsDateString(ref data, "flow_actual_payment_date");
            OffertDateOpen = GetValueAsDateString(ref data, "offert_date_open");
            OffertDateClose = GetValueAsDateString(ref data, "offert_date_close");
            // The notice period is a number of days; the book times are times of day.
            OffertNoticePeriod = GetValueAsString(ref data, "offert_notice_period");
            BookOpeningTime = Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(GetValueAsString(ref data, "book_opening_time"), out string openingTime, "HH:mm") ? openingTime : string.Empty;
            BookClosingTime = Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(GetValueAsString(ref data, "book_closing_time"), out string closingTime, "HH:mm") ? closingTime : string.Empty;
            LowCouponGuidance = GetValueAsDoubleOrNull(ref data, "low_coupon_guidance");
            HighCouponGuidance = GetValueAsDoubleOrNull(ref data, "high_coupon_guidance");
            LowYieldGuidance = GetValueAsDoubleOrNull(ref data, "low_yield_guidance");
            HighYieldGuidance = GetValueAsDoubleOrNull(ref data, "high_yield_guidance");
            PriceOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "price_of_primary_placing");
            IncomeOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "income_of_primary_placing");
            EmissionDefaultDate = GetValueAsDateString(ref data, "emission_default_date");
            EmissionDefaultActualDate = GetValueAsDateString(ref data, "emission_default_actual_date");
            EmissionDefaultUnsettledAmount = GetValueAsDoubleOrNull(ref data, "emission_default_unsettled_amount");
            EmissionDefaultStatusName = GetValueAsString(ref data, "emission_default_status_name");
            EmissionDefaultReasonName = GetValueAsString(ref data, "emission_default_reason_name");
            RatingScaleName = GetValueAsString(ref data, "rating_scale_name");
            RatingScalePointName = GetValueAsString(ref data, "rating_scale_point_name");
            RatingForecastName = GetValueAsString(ref data, "rating_forecast_name");
            EmitentBranchName = GetValueAsString(ref data, "emitent_branch_name");
        }

        /// <summary>
        /// Returns a new array on every call, so a caller may change it without affecting later
        /// requests. It lists the same keys the constructor reads; adding a property means adding
        /// its key both here and in the constructor.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            return new string[] { "event_id",
                "emission_id",
                "emitent_country_id",
                "emission_currency_id",
                "offert_type",
                "currency_id",
                "event_date",
                "event_date2",
                "maturity_date",
                "offert_price",
                "flow_cupon_rate",
                "flow_cupon_sum",
                "flow_redemtion",
                "repurchased_amount",
                "emission_tap_issues_amount",
                "nominal_price",
                "announced_volume_new",
                "outstanding_nominal_price",
                "remaining_outstand_amount",
                "initial_placement_volume",
                "placed_volume_new",
                "outstanding_volume",
                "event_name",
                "bookrunners",
                "offert_type_name",
                "document",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "emitent_country_name",
                "emitent_name",
                "kind_name",
                "kind_id",
                "currency_name",
                "flow_record_date",
                "flow_actual_payment_date",
                "offert_date_open",
                "offert_date_close",
                "offert_notice_period",
                "book_opening_time",
                "book_closing_time",
                "low_coupon_guidance",
                "high_coupon_guidance",
                "low_yield_guidance",
                "high_yield_guidance",
                "price_of_primary_placing",
                "income_of_primary_placing",
                "emission_default_date",
                "emission_default_actual_date",
                "emission_default_unsettled_amount",
                "emission_default_status_name",
                "emission_default_reason_name",
                "rating_scale_name",
                "rating_scale_point_name",
                "rating_forecast_name",
                "emitent_branch_name"
            };
        }

        /// <summary>
        /// Turns the service's list of records into rows, one per dictionary and in the same order,
        /// because Select keeps the source order.
        /// </summary>
        public static List<EmissionEventSearch> Parse(List<Dictionary<string, string>> data)
        {
            // A null list gives null rather than an empty list, so callers must check for null; an
            // empty list gives an empty list.
            if (data == null)
                return null;
            // ToList runs every constructor at once, so all conversions happen inside Parse and
            // not later when the rows are read.
            return data.Select(c => new EmissionEventSearch(c)).ToList();
        }
    }
}
