/*
 * Russian and English labels for the saved-query form and for the many columns its results can
 * show. One dictionary takes each language's values in turn: both fill methods write the same keys
 * through the indexer, so the last method called sets the language of every entry. The first block
 * repeats the Main table's form labels; the rest are column headings, grouped as issue data, codes
 * and dates, and trading data.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class SavedQuery
    {
        public SavedQuery()
        {
        }

        /// <summary>
        /// The key list here must stay identical to FillEnglish, because a Dictionary indexer read
        /// throws KeyNotFoundException for a key the loaded language left out.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"] = "Сохраненные запросы";
            _translation["form_saved_query"] = "Выберите сохраненный запрос:";
            _translation["form_button"] = "Получить данные";
            _translation["form_load_select_error"] = "Не удалось получить список сохраненных запросов";
            _translation["support"] = "поддержка:";
            _translation["saved_search_query"] = "Сохраненный запрос:";

            // Column headings start here; for the same ideas their keys differ from NewIssues,
            // such as outstanding_amount rather than outstanding_volume and
            // nominal_minimum_settlement_amount rather than nominal_settlement_amount, so keys
            // cannot move between the tables unchanged.
            _translation["issue"] = "Бумага";
            _translation["country"] = "Страна";
            _translation["issuer"] = "Эмитент";
            _translation["sector"] = "Сектор";
            _translation["industry"] = "Отрасль";
            _translation["currency"] = "Валюта";
            _translation["issue_status"] = "Статус эмиссии";
            _translation["issue_kind"] = "Тип эмиссии";
            _translation["current_coupon_rate"] = "Текущая ставка купона, %";
            _translation["coupon_frequency"] = "Периодичность выплаты купонов";
            _translation["announced_volume_new"] = "Анонсированный объём";
            _translation["issue_amount"] = "Объем эмиссии";
            _translation["outstanding_amount"] = "Объем в обращении";
            // Three outstanding entries are kept apart: outstanding_amount above, this one by
            // unredeemed face value, and outstanding_face_value below for the face value itself;
            // each has its own key and text.
            _translation["outstanding_face_amount"] = "Объем в обращении по непогашенному номиналу";
            _translation["usd_equivalent"] = "Эквивалент в USD";
            _translation["nominal_minimum_settlement_amount"] = "Номинал / минимальный торговый лот";
            _translation["integral_multiple"] = "Лот кратности";
            _translation["outstanding_face_value"] = "Непогашенный номинал";
            _translation["floating_rate"] = "Плавающая ставка";
            _translation["initial_issue_price"] = "Цена первичного размещения";
            _translation["yield_at_pricing"] = "Доходность первичного размещения";
            _translation["additional_information"] = "Дополнительная информация";

            // Identifier codes: ISIN, CUSIP and WKN each have a base entry and a 144A entry, with
            // cusip_regs as the RegS one; the texts are the same in both languages apart from
            // translated words such as Код.
            _translation["isin"] = "ISIN";
            _translation["isin_144a"] = "ISIN 144A";
            _translation["state_reg_number"] = "Регистрационный номер";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144a"] = "CUSIP 144A";
            _translation["wkn_code"] = "Код WKN";
            _translation["wkn_code_144a"] = "Код WKN 144A";
            _translation["start_of_placement"] = "Дата начала размещения";
            _translation["end_of_placement"] = "Дата окончания размещения";
            _translation["maturity_date"] = "Дата погашения";
            _translation["nearest_put_date"] = "Дата оферты (put)";
            _translation["nearest_call_date"] = "Дата оферты (call)";
            _translation["settlement_date"] = "Дата начала начисления купонов";
            _translation["date_of_start_circulation"] = "Расчетная дата начала обращения";
            _translation["registration_date"] = "Дата регистрации";
            _translation["stock_exchange"] = "Биржа";
            _translation["trade_date"] = "Дата торгов";
            _translation["indicative_price"] = "Индикативная цена, %";
            _translation["effective_yield"] = "Индикативная доходность, %";
            _translation["duration"] = "Дюрация, дней";
            _translation["trading_floors"] = "Торговые площадки";
            // floating_rate_yes holds only the word Да, while floating_rate above holds the column
            // heading, so the two keys are not interchangeable.
            _translation["floating_rate_yes"] = "Да";
        }

        /// <summary>
        /// A key added to FillRussian needs a twin here, or lookups fail when only this language
        /// was filled.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Saved queries";
            _translation["form_saved_query"] = "Choose saved search query:";
            _translation["form_button"] = "Get the data";
            _translation["form_load_select_error"] = "No saved query list received";
            _translation["support"] = "support:";
            _translation["saved_search_query"] = "Saved search query:";

            _translation["issue"] = "Issue";
            _translation["country"] = "Country";
            _translation["issuer"] = "Issuer";
            _translation["sector"] = "Sector";
            _translation["industry"] = "Industry";
            _translation["currency"] = "Currency";
            _translation["issue_status"] = "Issue status";
            _translation["issue_kind"] = "Issue kind";
            _translation["current_coupon_rate"] = "Current coupon rate, %";
            _translation["coupon_frequency"] = "Coupon frequency";
            _translation["announced_volume_new"] = "Announced amount";
            _translation["issue_amount"] = "Issue amount";
            _translation["outstanding_amount"] = "Outstanding amount";
            _translation["outstanding_face_amount"] = "Outstanding face value amount";
            _translation["usd_equivalent"] = "USD equivalent";
            _translation["nominal_minimum_settlement_amount"] = "Nominal / minimum Settlement Amount";
            _translation["integral_multiple"] = "Integral multiple";
            _translation["outstanding_face_value"] = "Outstanding face value";
            _translation["floating_rate"] = "Floating rate";
            _translation["initial_issue_price"] = "Initial issue price";
            _translation["yield_at_pricing"] = "Yield at pricing";
            _translation["additional_information"] = "Additional information";

            _translation["isin"] = "ISIN";
            _translation["isin_144a"] = "ISIN 144A";
            _translation["state_reg_number"] = "State reg number";
            _translation["cusip_regs"] = "CUSIP RegS";
            _translation["cusip_144a"] = "CUSIP 144A";
            _translation["wkn_code"] = "WKN code";
            _translation["wkn_code_144a"] = "WKN code 144A";
            _translation["start_of_placement"] = "Start of placement";
            _translation["end_of_placement"] = "End of placement";
            _translation["maturity_date"] = "Maturity date";
            _translation["nearest_put_date"] = "Nearest put-option date";
            _translation["nearest_call_date"] = "Nearest call-option date";
            _translation["settlement_date"] = "Settlement date";
            _translation["date_of_start_circulation"] = "Date of start circulation";
            _translation["registration_date"] = "Registration date";
            _translation["stock_exchange"] = "Stock exchange";
            _translation["trade_date"] = "Trade date";
            _translation["indicative_price"] = "Indicative price, %";
            _translation["effective_yield"] = "Indicative yield, %";
            _translation["duration"] = "Duration";
            _translation["trading_floors"] = "Trading floors";
            // The English word for the value rather than for the heading, matching
            // floating_rate_yes in FillRussian.
            _translation["floating_rate_yes"] = "Yes";
        }

        /// <summary>
        /// One table per SavedQuery instance; each fill method writes the same fifty keys into it,
        /// and nothing removes entries.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
