/*
 * Turns one row of key/value strings from a data request into a bond issue record with typed
 * properties, and supplies the list of keys to request for it. GetFieldsForRequest names the
 * columns a caller asks for, and Parse hands each returned row to the constructor. The constructor
 * reads every key through the SheetData helpers as an int, a string, a date string or a nullable
 * double. The keys in the request array and the keys read by the constructor have to match,
 * because a property read from a column that was never requested gets whatever the helpers return
 * for a missing key. After reading, the constructor builds one combined rating string from the two
 * rating fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.Sheets.Data
{
    /// <summary>
    /// Every property has a private setter and is filled once in the constructor, so an instance
    /// does not change after parsing.
    /// </summary>
    public class EmissionData : SheetData
    {
        public int Id { get; private set; }
        public string Document { get; private set; } // Название бонда

        public string OffertDateCall { get; private set; }
        public string OffertDatePut { get; private set; }

        public string StatusName { get; private set; }

        public string EmitentName { get; private set; }
        public string KindName { get; private set; }
        public string CurrencyName { get; private set; }
        /// <summary>
        /// Amounts are nullable doubles, so a missing value can stay null instead of becoming zero.
        /// </summary>
        public double? NominalPrice { get; private set; }
        public double? EurobondsNominal { get; private set; }
        public double? OutstandingNominalPrice { get; private set; }
        public double? AnnouncedVolumeNew { get; private set; }
        public double? PlacedVolumeNew { get; private set; }
        public double? OutstandingVolume { get; private set; }
        public double? RemainingOutstandAmount { get; private set; }
        public string EmissionCuponBasisTitle { get; private set; }
        public string TradingGroundsFull { get; private set; }
        public string CbrfListingLombardLastDate { get; private set; }
        public string GovProgramStateRegNumber { get; private set; }
        public string StateRegNumber { get; private set; }
        public string RegistrationDate { get; private set; }
        public string IsinCode { get; private set; }
        public string IsinCode144a { get; private set; }
        public string CusipRegs { get; private set; }
        public string Cusip144a { get; private set; }
        public string DateOfEndPlacing { get; private set; }
        public string SettlementDate { get; private set; }
        public string MaturityDate { get; private set; }
        public string RatingEmission56707 { get; private set; }
        public string RatingEmission1202 { get; private set; }
        /// <summary>
        /// This value is derived rather than read from the row: the constructor joins the two
        /// ratings into it.
        /// </summary>
        public string EmissionMaxRatings { get; private set; }
        /// <summary>
        /// The same row dictionary is passed by ref to each helper. Each lookup is by key, so the
        /// order of the assignments below does not matter.
        /// </summary>
        public EmissionData(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            Document = GetValueAsString(ref data, "document");

            OffertDateCall = GetValueAsDateString(ref data, "offert_date_call");
            OffertDatePut = GetValueAsDateString(ref data, "offert_date_put");

            StatusName = GetValueAsString(ref data, "status_name");

            EmitentName = GetValueAsString(ref data, "emitent_name");
            KindName = GetValueAsString(ref data, "kind_name");
            CurrencyName = GetValueAsString(ref data, "currency_name");
            NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price");

            EurobondsNominal = GetValueAsDoubleOrNull(ref data, "eurobonds_nominal");
            OutstandingNominalPrice = GetValueAsDoubleOrNull(ref data, "outstanding_nominal_price");
            AnnouncedVolumeNew = GetValueAsDoubleOrNull(ref data, "announced_volume_new");
            PlacedVolumeNew = GetValueAsDoubleOrNull(ref data, "placed_volume_new");
            OutstandingVolume = GetValueAsDoubleOrNull(ref data, "outstanding_volume");
            RemainingOutstandAmount = GetValueAsDoubleOrNull(ref data, "remaining_outstand_amount");

            EmissionCuponBasisTitle = GetValueAsString(ref data, "emission_cupon_basis_title");
            TradingGroundsFull = GetValueAsString(ref data, "trading_grounds_full");
            // This key has a doubled date suffix and must stay identical to its entry in
            // GetFieldsForRequest, or this property is read from a column that was never
            // requested.
            CbrfListingLombardLastDate = GetValueAsDateString(ref data, "cbrf_listing_lombard_last_date_date");
            GovProgramStateRegNumber = GetValueAsString(ref data, "gov_program_state_reg_number");
            StateRegNumber = GetValueAsString(ref data, "state_reg_number");
            RegistrationDate = GetValueAsDateString(ref data, "registration_date");
            IsinCode = GetValueAsString(ref data, "isin_code");
            IsinCode144a = GetValueAsString(ref data, "isin_code_144a");
            CusipRegs = GetValueAsString(ref data, "cusip_regs");
            Cusip144a = GetValueAsString(ref data, "cusip_144a");
            DateOfEndPlacing = GetValueAsDateString(ref data, "date_of_end_placing");
            SettlementDate = GetValueAsDateString(ref data, "settlement_date");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            RatingEmission56707 = GetValueAsString(ref data, "rating_emission_56707");
            RatingEmission1202 = GetValueAsString(ref data, "rating_emission_1202");

            // An empty or missing rating becomes a dash, so the combined text always has two
            // sides. For example, ratings "A" and empty give "A / -", and two empty ratings give
            // "- / -".
            var rating56707 = string.IsNullOrEmpty(RatingEmission56707) ? "-" : RatingEmission56707;
            var rating1202 = string.IsNullOrEmpty(RatingEmission1202) ? "-" : RatingEmission1202;
            EmissionMaxRatings = rating56707 + " / " + rating1202;
        }

        /// <summary>
        /// Each call returns a new array, so a caller may change it without affecting later
        /// requests. The order only sets the order of the request, because parsing looks fields up
        /// by name.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            string[] fieldsForRequest =
            {
                "id",
                "document",
                "offert_date_call",
                "offert_date_put",
                "status_name",
                "emitent_name",
                "kind_name",
                "currency_name",
                "nominal_price",
                "eurobonds_nominal",
                "outstanding_nominal_price",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "remaining_outstand_amount",
                "emission_cupon_basis_title",
                "trading_grounds_full",
                "cbrf_listing_lombard_last_date_date",
                "gov_program_state_reg_number",
                "state_reg_number",
                "registration_date",
                "isin_code",
                "isin_code_144a",
                "cusip_regs",
                "cusip_144a",
                "date_of_end_placing",
                "settlement_date",
                "maturity_date",
                "rating_emission_56707",
                "rating_emission_1202"
            };

            return fieldsForRequest;
        }


        public static List<EmissionData> Parse(List<Dictionary<string, string>> data)
        {
            // A null input list returns null rather than an empty list, so callers must check for
            // null. An empty input list returns an empty list.
            if (data == null)
                return null;
            return data.Select(c => new EmissionData(c)).ToList();
        }


    }
}
