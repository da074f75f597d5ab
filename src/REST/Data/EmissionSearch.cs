/*
 * Turns records from the emission search service into flat, typed rows for a worksheet. There is
 * one read-only property per service key, and the constructor fills each one through the base
 * class's typed read helpers. Texts, dates, numbers and flags each go through their own helper.
 * GetFieldsForRequest and GetFieldsForShortRequest give the full and the short key lists to send
 * with a request, and Parse turns the service's list of key-value records into rows, keeping their
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
    /// <summary>
    /// Данные из emissions/search
    /// </summary>
    public class EmissionSearch : SheetData
    {
        /// <summary>
        /// id выпуска
        /// </summary>
        public int Id { get; private set; }

        public string NumberOfEmission { get; private set; }

        public string Document { get; private set; }

        /// <summary>
        /// Nullable, unlike Id, because it is filled by the nullable-int helper.
        /// </summary>
        public int? CurrencyId { get; private set; }

        public string CurrencyName { get; private set; }

        public string ISINCode { get; private set; }

        public string ISINCode144a { get; private set; }

        public string ISINCode3 { get; private set; }

        public string CUSIPRegs { get; private set; }

        public string CUSIP144a { get; private set; }

        public string EmissionWKNCode { get; private set; }

        public string EmissionWKNCode144a { get; private set; }

        public string StateRegNumber { get; private set; }

        /// <summary>
        /// Every date property is a string produced by the base date-string helper rather than a
        /// DateTime, so it reaches the sheet as text in whatever form that helper gives.
        /// </summary>
        public string RegistrationDate { get; private set; }

        public string SettlementDate { get; private set; }

        public string DateOfStartCirculation { get; private set; }

        public string DateOfStartPlacing { get; private set; }

        public string DateOfEndPlacing { get; private set; }

        public string MaturityDate { get; private set; }

        /// <summary>
        /// Volumes, prices and rates are nullable doubles, so an absent value can be told apart
        /// from zero.
        /// </summary>
        public double? AnnouncedVolumeNew { get; private set; }

        public double? PlacedVolumeNew { get; private set; }

        /// <summary>
        ///Объем в обращении в номинальной стоимости
        /// </summary>
        public double? OutstandingVolume { get; private set; }

        /// <summary>
        /// Filled from the key usd_volume; the property name does not match the key.
        /// </summary>
        public double? USBVolume { get; private set; }

        public double? NominalPrice { get; private set; }

        /// <summary>
        /// Непогашенная номинальная стоимость
        /// </summary>
        public double? OutstandingNominalPrice { get; private set; }

        /// <summary>
        /// Объем в обращении в номинальной стоимости по состоянию на сегодняшний день
        /// </summary>
        public double? RemainingOutstandAmount { get; private set; }

        public double? PriceOfPrimaryPlacing { get; private set; }

        public double? IncomeOfPrimaryPlacing { get; private set; }

        public double? IntegralMultiple { get; private set; }

        /// <summary>
        /// A nullable bool, so "not given" stays distinct from false.
        /// </summary>
        public bool? FloatingRate { get; private set; }

        /// <summary>
        /// Статус выпуска
        /// </summary>
        public string StatusName { get; private set; }

        public string KindName { get; private set; }

        /// <summary>
        /// Three separate offer dates, each read from its own key through the date helper.
        /// </summary>
        public string OffertDate { get; private set; }

        public string OffertDatePut { get; private set; }

        public string OffertDateCall { get; private set; }

        public string More { get; private set; }

        public int? EmitentId { get; private set; }

        /// <summary>
        /// Read from emission_emitent_id, a key separate from emitent_id; the two are filled
        /// independently and either may be null.
        /// </summary>
        public int? EmissionEmitentId { get; private set; }

        public string EmitentName { get; private set; }

        public string EmitentFullName { get; private set; }

        /// <summary>
        /// Номер сектора
        /// </summary>
        public int? EmitentCountry { get; private set; }

        /// <summary>
        /// Сектор
        /// </summary>
        public string EmitentCountryName { get; private set; }

        /// <summary>
        /// Номер охвата эмитента
        /// </summary>
        public int? EmitentType { get; private set; }

        /// <summary>
        /// Охват эмитента
        /// </summary>
        public string EmitentTypeName { get; private set; }

        public int? EmitentBranchId { get; private set; }

        public string EmitentBranchName { get; private set; }

        /// <summary>
        /// The spelling follows the service key cupon_period.
        /// </summary>
        public int? CuponPeriod { get; private set; }

        public double? CurrCouponRate { get; private set; }

        /// <summary>
        /// Наименование торговой площадки
        /// </summary>
        public string TradingGroundName { get; private set; }

        /// <summary>
        /// Торговая площадка
        /// </summary>
        public string TradingGroundFull { get; private set; }

        /// <summary>
        /// Дата последней сделки
        /// </summary>
        public string TradingsMaxdate { get; private set; }

        /// <summary>
        /// Расчетная цена
        /// </summary>
        public double? TradingsIndicativePrice { get; private set; }

        /// <summary>
        /// Доходность к погашению, YTM (%)
        /// </summary>
        public double? TradingsYieldEffect { get; private set; }

        /// <summary>
        /// Дюрация Маколея
        /// </summary>
        public double? TradingsDuration { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="data"></param>
        public EmissionSearch(Dictionary<string, string> data)
        {
            // Id is the only identifier read with the non-nullable int helper; every other id uses
            // the nullable variant.
            Id = GetValueAsInt(ref data, "id");

            NumberOfEmission = GetValueAsString(ref data, "number_of_emission");

            Document = GetValueAsString(ref data, "document");

            CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");

            CurrencyName = GetValueAsString(ref data, "currency_name");

            ISINCode = GetValueAsString(ref data, "isin_code");
            ISINCode144a = GetValueAsString(ref data, "isin_code_144a");
            ISINCode3 = GetValueAsString(ref data, "isin_code_3");

            CUSIPRegs = GetValueAsString(ref data, "cusip_regs");
            CUSIP144a = GetValueAsString(ref data, "cusip_144a");

            EmissionWKNCode = GetValueAsString(ref data, "emission_wkn_code");
            EmissionWKNCode144a = GetValueAsString(ref data, "emission_wkn_code_144a");

            StateRegNumber = GetValueAsString(ref data, "state_reg_number");

            // All six dates use the date-string helper rather than the plain string helper.
            RegistrationDate = GetValueAsDateString(ref data, "registration_date");
            SettlementDate = GetValueAsDateString(ref data, "settlement_date");
            DateOfStartCirculation = GetValueAsDateString(ref data, "date_of_start_circulation");
            DateOfStartPlacing = GetValueAsDateString(ref data, "date_of_start_placing");
            DateOfEndPlacing = GetValueAsDateString(ref data, "date_of_end_placing");
            MaturityDate = GetValueAsDateString(ref data, "maturity_date");

            AnnouncedVolumeNew = GetValueAsDoubleOrNull(ref data, "announced_volume_new");

            PlacedVolumeNew = GetValueAsDoubleOrNull(ref data, "placed_volume_new");

            OutstandingVolume = GetValueAsDoubleOrNull(ref data, "outstanding_volume");

            // The key is usd_volume even though the property is named USBVolume, so a search by
            // key must use the key's spelling.
            USBVolume = GetValueAsDoubleOrNull(ref data, "usd_volume");

            NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price");

            OutstandingNominalPrice = GetValueAsDoubleOrNull(ref data, "outstanding_nominal_price");

            RemainingOutstandAmount = GetValueAsDoubleOrNull(ref data, "remaining_outstand_amount");

            PriceOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "price_of_primary_placing");

            IncomeOfPrimaryPlacing = GetValueAsDoubleOrNull(ref data, "income_of_primary_placing");

            IntegralMultiple = GetValueAsDoubleOrNull(ref data, "integral_multiple");

            // floating_rate is read here, but it sits last in the request list; the order of keys
            // in a request does not have to follow the order in which the constructor reads them.
            FloatingRate = GetValueAsBoolOrNull(ref data, "floating_rate");

            StatusName = GetValueAsString(ref data, "status_name");

            KindName = GetValueAsString(ref data, "kind_name");

            OffertDate = GetValueAsDateString(ref data, "offert_date");
            OffertDatePut = GetValueAsDateString(ref data, "offert_date_put");
            OffertDateCall = GetValueAsDateString(ref data, "offert_date_call");

            More = GetValueAsString(ref data, "more");

            EmitentId = GetValueAsIntOrNull(ref data, "emitent_id");
            EmissionEmitentId = GetValueAsIntOrNull(ref data, "emission_emitent_id");

            EmitentName = GetValueAsString(ref data, "emitent_name");

            EmitentFullName = GetValueAsString(ref data, "emitent_full_name");

            EmitentCountry = GetValueAsIntOrNull(ref data, "emitent_country");

            EmitentCountryName = GetValueAsString(ref data, "emitent_country_name");

            EmitentType = GetValueAsIntOrNull(ref data, "emitent_type");

            EmitentTypeName = GetValueAsString(ref data, "emitent_type_name");

            EmitentBranchId = GetValueAsIntOrNull(ref data, "emitent_branch_id");

            EmitentBranchName = GetValueAsString(ref data, "emitent_branch_name");

            CuponPeriod = GetValueAsIntOrNull(ref data, "cupon_period");

            CurrCouponRate = GetValueAsDoubleOrNull(ref data, "curr_coupon_rate");

            TradingGroundName = GetValueAsString(ref data, "trading_ground_name");

            // The key is plural, trading_grounds_full, unlike trading_ground_name just above.
            TradingGroundFull = GetValueAsString(ref data, "trading_grounds_full");

            // The date of the last trade goes through the date helper, like the issue's own dates.
            TradingsMaxdate = GetValueAsDateString(ref data, "tradings_maxdate");

            TradingsIndicativePrice = GetValueAsDoubleOrNull(ref data, "tradings_indicative_price");

            TradingsYieldEffect = GetValueAsDoubleOrNull(ref data, "tradings_yield_effect");

            TradingsDuration = GetValueAsDoubleOrNull(ref data, "tradings_duration");
        }

        /// <summary>
        /// Получить полный перечень блоков данных для запроса
        /// </summary>
        /// <returns></returns>
        public static string[] GetFieldsForRequest()
        {
            // This list holds exactly the 54 keys the constructor reads, one for each. To add a
            // property, read it in the constructor and add its key here as well; otherwise the
            // property is never filled from a full request.
            return new string[]
            {
                "id",
                "number_of_emission",
                "document",
                "currency_id",
                "currency_name",
                "isin_code",
                "isin_code_144a",
                "isin_code_3",
                "cusip_regs",
                "cusip_144a",
                "emission_wkn_code",
                "emission_wkn_code_144a",
                "state_reg_number",
                "registration_date",
                "settlement_date",
                "date_of_start_circulation",
                "date_of_start_placing",
                "date_of_end_placing",
                "maturity_date",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "usd_volume",
                "nominal_price",
                "outstanding_nominal_price",
                "remaining_outstand_amount",
                "price_of_primary_placing",
                "income_of_primary_placing",
                "integral_multiple",
                "status_name",
                "kind_name",
                "offert_date",
                "offert_date_put",
                "offert_date_call",
                "more",
                "emitent_id",
                "emission_emitent_id",
                "emitent_name",
                "emitent_full_name",
                "emitent_country", //Не механично, номер сектора
                "emitent_country_name", //Сектор
                "emitent_type",//Не механично, номер охвата эмитента
                "emitent_type_name",//Охват эмитента
                "emitent_branch_id",//Не механично, номер отрасли
                "emitent_branch_name",//Отрасль
                "cupon_period",
                "curr_coupon_rate",
                "trading_ground_name",//Наименование площадки
                "trading_grounds_full",//Площадка
                "tradings_maxdate",//Дата последней сделки
                "tradings_indicative_price",//Расчётная цена,
                "tradings_yield_effect",//Эффективная доходность,
                "tradings_duration",//Дюрация,
                "floating_rate"
            };
        }

        /// <summary>
        /// Получить краткий перечень блоков данных для запроса
        /// </summary>
        /// <returns></returns>
        public static string[] GetFieldsForShortRequest()
        {
            // Ten of the full list's keys. The constructor still reads all 54, so after a short
            // request properties such as CurrencyName or EmitentName get whatever the base helpers
            // return for a key that is not in the record.
            return new string[]
            {
                "id",
                "document",
                "isin_code",
                "maturity_date",
                "offert_date",
                "trading_ground_name",//Наименование площадки
                "tradings_maxdate",//Дата последней сделки
                "tradings_indicative_price",//Расчётная цена,
                "tradings_yield_effect",//Эффективная доходность,
                "tradings_duration",//Дюрация
            };
        }

        /// <summary>
        /// A null input gives null. Otherwise there is one row per record, in the same order.
        /// </summary>
        public static List<EmissionSearch> Parse(List<Dictionary<string, string>> data)
        {
            if (data == null)
                return null;

            return data.Select(c => new EmissionSearch(c)).ToList();
        }
    }
}
