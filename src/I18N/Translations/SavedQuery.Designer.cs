namespace ZenteVex.I18N.Translations
{
    public sealed class SavedQuery : Dictionary
    {
        private void FillRussian()
        {
            this._translation["form_title"] = "Сохраненные запросы";
            this._translation["form_saved_query"] = "Выберите сохраненный запрос:";
            this._translation["form_button"] = "Получить данные";
            this._translation["form_load_select_error"] = "Не удалось получить список сохраненных запросов";
            this._translation["support"] = "поддержка:";
            this._translation["saved_search_query"] = "Сохраненный запрос:";
            this._translation["issue"] = "Бумага";
            this._translation["country"] = "Страна";
            this._translation["issuer"] = "Эмитент";
            this._translation["sector"] = "Сектор";
            this._translation["industry"] = "Отрасль";
            this._translation["currency"] = "Валюта";
            this._translation["issue_status"] = "Статус эмиссии";
            this._translation["issue_kind"] = "Тип эмиссии";
            this._translation["current_coupon_rate"] = "Текущая ставка купона, %";
            this._translation["coupon_frequency"] = "Периодичность выплаты купонов";
            this._translation["announced_volume_new"] = "Анонсированный объём";
            this._translation["issue_amount"] = "Объем эмиссии";
            this._translation["outstanding_amount"] = "Объем в обращении";
            this._translation["outstanding_face_amount"] = "Объем в обращении по непогашенному номиналу";
            this._translation["usd_equivalent"] = "Эквивалент в USD";
            this._translation["nominal_minimum_settlement_amount"] = "Номинал / минимальный торговый лот";
            this._translation["integral_multiple"] = "Лот кратности";
            this._translation["outstanding_face_value"] = "Непогашенный номинал";
            this._translation["floating_rate"] = "Плавающая ставка";
            this._translation["initial_issue_price"] = "Цена первичного размещения";
            this._translation["yield_at_pricing"] = "Доходность первичного размещения";
            this._translation["additional_information"] = "Дополнительная информация";
            this._translation["isin"] = "ISIN";
            this._translation["isin_144a"] = "ISIN 144A";
            this._translation["state_reg_number"] = "Регистрационный номер";
            this._translation["cusip_regs"] = "CUSIP RegS";
            this._translation["cusip_144a"] = "CUSIP 144A";
            this._translation["wkn_code"] = "Код WKN";
            this._translation["wkn_code_144a"] = "Код WKN 144A";
            this._translation["start_of_placement"] = "Дата начала размещения";
            this._translation["end_of_placement"] = "Дата окончания размещения";
            this._translation["maturity_date"] = "Дата погашения";
            this._translation["nearest_put_date"] = "Дата оферты (put)";
            this._translation["nearest_call_date"] = "Дата оферты (call)";
            this._translation["settlement_date"] = "Дата начала начисления купонов";
            this._translation["date_of_start_circulation"] = "Расчетная дата начала обращения";
            this._translation["registration_date"] = "Дата регистрации";
            this._translation["stock_exchange"] = "Биржа";
            this._translation["trade_date"] = "Дата торгов";
            this._translation["indicative_price"] = "Индикативная цена, %";
            this._translation["effective_yield"] = "Индикативная доходность, %";
            this._translation["duration"] = "Дюрация, дней";
            this._translation["trading_floors"] = "Торговые площадки";
            this._translation["floating_rate_yes"] = "Да";
        }
        
        private void FillEnglish()
        {
            this._translation["form_title"] = "Saved queries";
            this._translation["form_saved_query"] = "Choose saved search query:";
            this._translation["form_button"] = "Get the data";
            this._translation["form_load_select_error"] = "No saved query list received";
            this._translation["support"] = "support:";
            this._translation["saved_search_query"] = "Saved search query:";
            this._translation["issue"] = "Issue";
            this._translation["country"] = "Country";
            this._translation["issuer"] = "Issuer";
            this._translation["sector"] = "Sector";
            this._translation["industry"] = "Industry";
            this._translation["currency"] = "Currency";
            this._translation["issue_status"] = "Issue status";
            this._translation["issue_kind"] = "Issue kind";
            this._translation["current_coupon_rate"] = "Current coupon rate, %";
            this._translation["coupon_frequency"] = "Coupon frequency";
            this._translation["announced_volume_new"] = "Announced amount";
            this._translation["issue_amount"] = "Issue amount";
            this._translation["outstanding_amount"] = "Outstanding amount";
            this._translation["outstanding_face_amount"] = "Outstanding face value amount";
            this._translation["usd_equivalent"] = "USD equivalent";
            this._translation["nominal_minimum_settlement_amount"] = "Nominal / minimum Settlement Amount";
            this._translation["integral_multiple"] = "Integral multiple";
            this._translation["outstanding_face_value"] = "Outstanding face value";
            this._translation["floating_rate"] = "Floating rate";
            this._translation["initial_issue_price"] = "Initial issue price";
            this._translation["yield_at_pricing"] = "Yield at pricing";
            this._translation["additional_information"] = "Additional information";
            this._translation["isin"] = "ISIN";
            this._translation["isin_144a"] = "ISIN 144A";
            this._translation["state_reg_number"] = "State reg number";
            this._translation["cusip_regs"] = "CUSIP RegS";
            this._translation["cusip_144a"] = "CUSIP 144A";
            this._translation["wkn_code"] = "WKN code";
            this._translation["wkn_code_144a"] = "WKN code 144A";
            this._translation["start_of_placement"] = "Start of placement";
            this._translation["end_of_placement"] = "End of placement";
            this._translation["maturity_date"] = "Maturity date";
            this._translation["nearest_put_date"] = "Nearest put-option date";
            this._translation["nearest_call_date"] = "Nearest call-option date";
            this._translation["settlement_date"] = "Settlement date";
            this._translation["date_of_start_circulation"] = "Date of start circulation";
            this._translation["registration_date"] = "Registration date";
            this._translation["stock_exchange"] = "Stock exchange";
            this._translation["trade_date"] = "Trade date";
            this._translation["indicative_price"] = "Indicative price, %";
            this._translation["effective_yield"] = "Indicative yield, %";
            this._translation["duration"] = "Duration";
            this._translation["trading_floors"] = "Trading floors";
            this._translation["floating_rate_yes"] = "Yes";
        }
        
        private System.Collections.Generic.Dictionary<string, string> _translation = new System.Collections.Generic.Dictionary<string, string>();
        
        public SavedQuery() : base("")
        {
        }
    }
}
