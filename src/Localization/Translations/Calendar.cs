/*
 * Holds the event-calendar form's text in Russian and English. It covers labels for event kinds,
 * the region, country and issuer pickers, validation messages for empty choices, and the column
 * names of the event table. Both fill methods write the same keys into one dictionary through the
 * indexer, so the method called last decides the language of every entry. Several event kinds also
 * have a group key (placement_reopening_group, option_group, default_group) shown beside the kinds
 * inside it.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class Calendar
    {
        /// <summary>
        /// Starts empty with each instance and is written only by the two fill methods. Repeated
        /// keys never add entries; they only replace text.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
        /// <summary>
        /// Writes the Russian text. Indexer assignment overwrites an existing key instead of
        /// throwing, so calling this after FillEnglish turns every entry Russian.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"] = "Календарь событий";
            _translation["form_button"] = "Получить данные";
            _translation["form_event_type"] = "События:";
            _translation["form_period"] = "Период:";
            _translation["form_coupon_payment"] = "Выплата купона";
            _translation["form_option"] = "Оферта";
            _translation["form_placement"] = "Размещение";
            _translation["form_auction"] = "Аукцион";
            _translation["form_redemption"] = "Погашение";
            _translation["form_early_redemption"] = "Досрочное погашение";
            _translation["form_reopening"] = "Доразмещение";
            _translation["form_amortisation"] = "Амортизация";
            // Unlike form_placement, this kind names placement matched by its end date, as its
            // text says.
            _translation["form_placement_date"] = "Размещение (по дате окончания)";
            // form_order_book is assigned here and again further down in this method with the same
            // text. The dictionary keeps a single entry holding the later value.
            _translation["form_order_book"] = "Книга заявок";
            _translation["form_trading_suspended"] = "Приостановка торгов";
            _translation["form_tap_issues_order_book"] = "Книга заявок по доразмещениям";
            _translation["form_region"] = "Регион:";
            _translation["form_choose_all"] = "Выбрать все страны";
            _translation["form_kind"] = "Тип эмиссии:";
            _translation["form_bond"] = "Облигации";
            _translation["form_eurobonds"] = "Еврооблигации";
            // Messages for an empty choice on the form. The country and issuer keys share one text
            // in both languages, asking for a country or an organisation, so either message fits
            // both fields.
            _translation["form_no_region_chosen"] = "Пожалуйста, укажите регион";
            _translation["form_no_country_chosen"] = "Пожалуйста, укажите страну либо организацию";
            _translation["form_no_issuer_chosen"] = "Пожалуйста, укажите страну либо организацию";
            _translation["form_no_action_chosen"] = "Пожалуйста, укажите событие";
            _translation["form_issuer_find"] = "Поиск эмитента";
            // Beside the name, the issuer search label lists the identifiers it accepts: taxpayer
            // number (ИНН), primary state registration number (ОГРН) and LEI.
            _translation["form_issuer_name"] = "Организация (наименование, ИНН, ОГРН, LEI):";
            _translation["form_order_book"] = "Книга заявок";
            _translation["form_placement_reopening_group"] = "Размещения и доразмещения";
            _translation["form_placement_reopening"] = "Размещение / доразмещение";
            _translation["form_all_events"] = "Выбрать все события";
            _translation["form_option_group"] = "Оферты";
            // Put and call options have their own keys beside the general form_option and the
            // option group heading.
            _translation["form_option_put"] = "Оферта (Put)";
            _translation["form_option_call"] = "Оферта (Call)";
            _translation["form_debt_repurchase"] = "Дополнительная оферта";
            _translation["form_extendible_option"] = "Опцион на продление";
            _translation["form_default_group"] = "Дефолты";
            _translation["form_coupon"] = "Купон";
            // In Russian, form_buyback_option has the same text as form_option, so the two look
            // alike on screen. In English they differ.
            _translation["form_buyback_option"] = "Оферта";
            _translation["form_covenant"] = "Ковенант";
            _translation["form_issuer_search_not_found"] = "Не найдены эмитенты по запросу";
            // The three-character minimum is written into the text as a word. Changing the limit
            // means editing this text in both languages.
            _translation["form_issuer_search_minimum_length"] = "Введите не менее трех символов";
            _translation["support"] = "поддержка:";
            _translation["events"] = "События:";
            _translation["period"] = "Период:";
            _translation["bond_calendar"] = "Календарь событий";
            _translation["countries"] = "Страны:";
            _translation["kinds"] = "Типы эмиссии:";
            // Joins the two kind labels, eurobonds first and then bonds, each followed by a
            // semicolon. It repeats the texts of form_eurobonds and form_bond, so it must be
            // edited along with them. Example: 'Еврооблигации' + '; ' + 'Облигации' + ';'.
            _translation["kinds_all_checked"] = "Еврооблигации; Облигации;";
            // From here on, the keys name columns of the event table rather than form controls.
            _translation["date"] = "Дата";
            _translation["event_type"] = "Тип события";
            _translation["country"] = "Страна";
            _translation["issuer"] = "Эмитент";
            _translation["issue"] = "Бумага";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "Регистрационный номер";
            _translation["issue_type"] = "Тип бумаги";
            // These amount keys differ in which amount they name: announced, issued, outstanding,
            // or placed in a reopening.
            _translation["announced_volume_new"] = "Анонсированный объем";
            _translation["issue_amount"] = "Объем эмиссии";
            _translation["outstanding_volume"] = "Объем в обращении";
            _translation["placement_amount"] = "Объем доразмещения";
            _translation["currency"] = "Валюта";
            _translation["nominal"] = "Номинал / Минимальный торговый лот";
            _translation["option"] = "Тип оферты";
            _translation["put_call_price"] = "Цена оферты";
            _translation["coupon_rate"] = "Ставка купона, %";
            _translation["coupon_size"] = "Размер купона";
            _translation["payment"] = "Объем выплат";
            _translation["redemption_nominal_value"] = "Погашение номинала";
            _translation["repurchased_amount"] = "Выкупленный объем";
            _translation["maturity_date"] = "Дата погашения";
            _translation["bookrunners"] = "Организаторы";
            // Option period columns: the start and end of the exercise window, and the notice
            // period.
            _translation["offert_date_open"] = "Начало периода предъявления";
            _translation["offert_date_close"] = "Окончание периода предъявления";
            _translation["offert_notice_period"] = "Период уведомления";
            _translation["flow_record_date"] = "Дата фиксации списка держателей";
            _translation["flow_actual_payment_date"] = "Дата фактической выплаты";
            _translation["price_of_primary_placing"] = "Цена размещения";
            _translation["income_of_primary_placing"] = "Доходность при размещении";
            _translation["book_opening_time"] = "Время открытия книги";
            _translation["book_closing_time"] = "Время закрытия книги";
            // Guidance values come as lower and upper limit pairs, first for the coupon and then
            // for the yield.
            _translation["low_coupon_guidance"] = "Ориентир по купону (нижняя граница)";
            _translation["high_coupon_guidance"] = "Ориентир по купону (верхняя граница)";
            _translation["low_yield_guidance"] = "Ориентир по доходности (нижняя граница)";
            _translation["high_yield_guidance"] = "Ориентир по доходности (верхняя граница)";
            // Default columns: status, reason, the execution date under a technical default, the
            // actual performance date and the unsettled amount.
            _translation["emission_default_status_name"] = "Статус дефолта";
            _translation["emission_default_reason_name"] = "Причина дефолта";
            _translation["emission_default_date"] = "Дата исполнения в рамках тех.дефолта";
            _translation["emission_default_actual_date"] = "Фактическая дата исполнения обязательств";
            _translation["emission_default_unsettled_amount"] = "Объем неисполненных обязательств";
            _translation["watchlist_event_calendar"] = "Календарь событий по бумагам Watchlist";
        }

        /// <summary>
        /// Writes the English text for the same keys as FillRussian, so the last of the two calls
        /// decides the language.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Bond calendar";
            _translation["form_button"] = "Get the data";
            _translation["form_event_type"] = "Actions:";
            _translation["form_period"] = "Period:";
            _translation["form_coupon_payment"] = "Coupon payment";
            _translation["form_option"] = "Option";
            _translation["form_placement"] = "Placement";
            _translation["form_auction"] = "Auction";
            _translation["form_redemption"] = "Redemption";
            _translation["form_early_redemption"] = "Early redemption";
            _translation["form_reopening"] = "Reopening";
            _translation["form_amortisation"] = "Amortization";
            _translation["form_placement_date"] = "Placement (by the end date)";
            _translation["form_order_book"] = "Order book";
            _translation["form_trading_suspended"] = "Trading suspended";
            _translation["form_tap_issues_order_book"] = "Tap issues order book";
            _translation["form_region"] = "Region:";
            _translation["form_choose_all"] = "Choose all countries";
            _translation["form_kind"] = "Market type:";
            // In English, form_bond shows 'Domestic' and form_eurobonds shows 'International'. The
            // Russian texts name bonds and eurobonds.
            _translation["form_bond"] = "Domestic";
            _translation["form_eurobonds"] = "International";
            _translation["form_no_region_chosen"] = "Choose the region, please";
            _translation["form_no_country_chosen"] = "Choose the country or the company, please";
            _translation["form_no_issuer_chosen"] = "Choose the country or the company, please";
            _translation["form_no_action_chosen"] = "Choose the action, please";
            _translation["form_issuer_find"] = "Issuer search";
            _translation["form_issuer_name"] = "Company (name, TIN, OGRN, LEI):";
            // Second assignment of form_order_book, as in FillRussian. The later value is the one
            // kept.
            _translation["form_order_book"] = "Order book";
            _translation["form_placement_reopening_group"] = "Placement / reopening";
            _translation["form_placement_reopening"] = "Placement / reopening";
            _translation["form_all_events"] = "Choose all actions";
            _translation["form_option_group"] = "Option";
            _translation["form_option_put"] = "Option (Put)";
            _translation["form_option_call"] = "Option (Call)";
            _translation["form_debt_repurchase"] = "Debt repurchase";
            _translation["form_extendible_option"] = "Extendible option";
            _translation["form_default_group"] = "Default";
            _translation["form_coupon"] = "Coupon";
            _translation["form_buyback_option"] = "Buyback option";
            _translation["form_covenant"] = "Covenant";
            _translation["form_issuer_search_not_found"] = "Issuer not found !";
            // Here the minimum appears as the word 'three'. Keep it in step with the Russian text.
            _translation["form_issuer_search_minimum_length"] = "Please type at least three characters";
            _translation["support"] = "support:";
            _translation["events"] = "Events:";
            _translation["period"] = "Period:";
            _translation["bond_calendar"] = "Bond calendar";
            _translation["countries"] = "Countries:";
            _translation["kinds"] = "Issue kinds:";
            // Uses the same join as the Russian: 'International' from form_eurobonds, then
            // 'Domestic' from form_bond, each followed by a semicolon.
            _translation["kinds_all_checked"] = "International; Domestic;";
            _translation["date"] = "Date";
            _translation["event_type"] = "Event type";
            _translation["country"] = "Country";
            _translation["issuer"] = "Issuer";
            _translation["issue"] = "Issue";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "State registration number";
            _translation["issue_type"] = "Issue type";
            _translation["announced_volume_new"] = "Announced amount";
            _translation["issue_amount"] = "Issue amount";
            _translation["outstanding_volume"] = "Outstanding amount";
            _translation["placement_amount"] = "Placement amount";
            _translation["currency"] = "Currency";
            _translation["nominal"] = "Nominal / Minimum Settlement Amount";
            _translation["option"] = "Option";
            _translation["put_call_price"] = "Put/call price";
            _translation["coupon_rate"] = "Coupon rate, %";
            _translation["coupon_size"] = "Coupon size";
            _translation["payment"] = "Payment";
            _translation["redemption_nominal_value"] = "Redemption of the nominal value";
            _translation["repurchased_amount"] = "Repurchased amount at par";
            _translation["maturity_date"] = "Maturity date";
            _translation["bookrunners"] = "Bookrunners";
            _translation["offert_date_open"] = "Option exercise start";
            _translation["offert_date_close"] = "Option exercise end";
            _translation["offert_notice_period"] = "Option notice period";
            _translation["flow_record_date"] = "Record date";
            _translation["flow_actual_payment_date"] = "Actual payment date";
            _translation["price_of_primary_placing"] = "Initial issue price";
            _translation["income_of_primary_placing"] = "Initial issue yield";
            _translation["book_opening_time"] = "Order book open time";
            _translation["book_closing_time"] = "Order book close time";
            _translation["low_coupon_guidance"] = "Coupon guidance (lower limit)";
            _translation["high_coupon_guidance"] = "Coupon guidance (upper limit)";
            _translation["low_yield_guidance"] = "Yield guidance (lower limit)";
            _translation["high_yield_guidance"] = "Yield guidance (upper limit)";
            _translation["emission_default_status_name"] = "Default type";
            _translation["emission_default_reason_name"] = "Default reason";
            // For the default date column, the English text names the grace period expiration
            // date.
            _translation["emission_default_date"] = "Grace period expiration date";
            _translation["emission_default_actual_date"] = "Actual performance date";
            _translation["emission_default_unsettled_amount"] = "Defaulted obligations amount";
            _translation["watchlist_event_calendar"] = "Watchlist event calendar";
        }
    }
}
