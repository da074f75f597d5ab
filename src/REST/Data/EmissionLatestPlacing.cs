/*
 * Represents one recently placed bond issue as returned by the data service. It covers issuer,
 * country, sector, status and kind, the maturity and put and call offer dates, identifying codes,
 * volumes, nominal price, coupon, and primary placing price and income. The constructor fills
 * every property from one record dictionary through the SheetData converters, GetFieldsForRequest
 * lists the keys to request, and Parse maps the returned list to rows. Properties have private
 * setters and are set only in the constructor, so each row is fixed once built.
 */
using ZenteVex.Libs;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
    public class EmissionLatestPlacing : SheetData
    {
        /// <summary>
        /// Id is the only non-nullable number. It is read from "id" with GetValueAsInt, while every
        /// other id is int? and may be empty.
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Most entities come as an id and name pair (currency, issuer, branch, status, kind). Each
        /// half is read from its own key, so one can be present without the other.
        /// </summary>
        public int? CurrencyId { get; private set; }
        public string CurrencyName { get; private set; }
        public string Document { get; private set; }
        public int? EmitentId { get; private set; }
        public string EmitentName { get; private set; }
        public string DateOfEndPlacing { get; private set; }
        /// <summary>
        /// EmitentCountry holds the country id read from the "emitent_country" key, not a name; the
        /// name is in EmitentCountryName.
        /// </summary>
        public int? EmitentCountry { get; private set; }
        public string EmitentCountryName { get; private set; }
        public int? EmitentBranchId { get; private set; }
        public string EmitentBranchName { get; private set; }
        public string EmitentTypeName { get; private set; }
        public int? StatusId { get; private set; }
        public string StatusName { get; private set; }
        public int? KindId { get; private set; }
        public string KindName { get; private set; }
        /// <summary>
        /// Maturity and the put and call offer dates are strings made by GetValueAsDateString.
        /// </summary>
        public string MaturityDate { get; private set; }
        public string OffertDatePut { get; private set; }
        public string OffertDateCall { get; private set; }
        public string ISINCode { get; private set; }
        public string ISINCode144a { get; private set; }
        public string StateRegNumber { get; private set; }
        public string CusipRegs { get; private set; }
        public string Cusip144a { get; private set; }
        /// <summary>
        /// Volumes, nominal price, current coupon rate, and primary placing price and income are
        /// double?; CuponPeriod alone is an int?.
        /// </summary>
        public double? PlacedVolumeNew { get; private set; }
        public double? AnnouncedVolumeNew { get; private set; }
        public double? OutstandingVolume { get; private set; }
        public double? NominalPrice { get; private set; }
        public double? CurrCouponRate { get; private set; }
        public int? CuponPeriod { get; private set; }
        public double? PriceOfPrimaryPlacing { get; private set; }
        public double? IncomeOfPrimaryPlacing { get; private set; }
        /// <summary>
        /// Agents is kept as one string, as read from the record.
        /// </summary>
        public string Agents { get; private set; }

        /// <summary>
        /// Reads each value by key, so the order here need not match the request list. The keys
        /// read here and those listed in GetFieldsForRequest are the same set, and a new field
        /// needs an entry in both.
        /// </summary>
        public EmissionLatestPlacing(Dictionary<string, string> data)
        {
            Id = GetValueAsInt(ref data, "id");
            CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
            CurrencyName = GetValueAsString(ref data, "currency_name");
            Document = GetValueAsString(ref data, "document");
            EmitentId = GetValueAsIntOrNull(ref data, "emitent_id");
            EmitentName = GetValueAsString(ref data, "emitent_name");
            DateOfEndPlacing = GetValueAsDateString(ref data, "date_of_end_placing");
            EmitentCountry = GetValueAsIntOrNull(ref data, "emitent_country");
            EmitentCountryName = GetValueAsString(ref data, "emitent_country_name");
            EmitentBranchId = GetValueAsIntOrNull(ref data, "emitent_branch_id");
            EmitentBranchName = GetValueAsString(ref data, "emitent_branch_name");
            EmitentTypeName = GetValueAsString(ref data, "emitent_type_name");
            StatusId = GetValueAsIntOrNull(ref data, "status_id");
            StatusName = GetValueAsString(ref data, "status_name");
            KindId = GetValueAsIntOrNull(ref data, "kind_id");
            KindName = GetValueAsString(ref data, "kind_name");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");
            OffertDatePut = GetValueAsDateString(ref data, "offert_date_put");
            OffertDateCall = GetValueAsDateString(ref data, "offert_date_call");
            ISINCode = GetValueAsString(ref data, "isin_code");
            ISINCode144a = GetValueAsString(ref data, "isin_code_144a");
            StateRegNumber = GetValueAsString(ref data, "state_reg_number");
            CusipRegs = GetValueAsString(ref data, "cusip_regs");
            Cusip144a = GetValueAsString(ref data, "cusip_144a");
            PlacedVolumeNew = GetValueAsDoubleOrNull(ref data, "placed_volume_new");
            AnnouncedVolumeNew = GetValueAsDoubleOrNull(ref data, "announced_volume_new");
            OutstandingVolume = GetValueAsDoubleOrNull(ref data, "outstanding_volume");
            NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price");
            CurrCouponRate = GetValueAsDoubleOrNull(ref data, "curr_coupon_rate");
            CuponPeriod = GetValueAsIntOrNull(ref data, "cupon_period");
            PriceOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "price_of_primary_placing");
            IncomeOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "income_of_primary_placing");
            Agents = GetValueAsString(ref data, "agents");
        }

        /// <summary>
        /// Returns a fresh array on each call; the three source lines form one array literal, split
        /// only for length.
        /// </summary>
        public static string[] GetFieldsForRequest()
        {
            return new string[] { "id", "currency_id", "currency_name", "document", "emitent_id", "emitent_name", "date_of_end_placing", "emitent_country", "emitent_country_name", "emitent_branch_id", "emitent_branch_name",
            "emitent_type_name", "status_id", "status_name", "kind_id", "kind_name", "maturity_date", "offert_date_put", "offert_date_call", "isin_code", "isin_code_144a", "state_reg_number", "cusip_regs", "cusip_144a",
            "placed_volume_new", "announced_volume_new", "outstanding_volume", "nominal_price", "curr_coupon_rate", "cupon_period", "price_of_primary_placing", "income_of_primary_placing", "agents" };
        }

        /// <summary>
        /// Null gives null and an empty list gives an empty list; otherwise there is one row per
        /// record, in source order, all built at once by ToList.
        /// </summary>
        public static List<EmissionLatestPlacing> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;
            return data.Select(c => new EmissionLatestPlacing(c)).ToList();
        }
    }
}
