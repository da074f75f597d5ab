/*
 * Holds Russian and English text for a watchlist feature: the form that picks what to show, and
 * the headers of the bond, stock and index tables it produces. FillRussian and FillEnglish write
 * an identical set of keys into one shared dictionary, so running either one replaces every entry
 * and switches the whole object to that language. Keys are grouped by prefix: form_ for controls,
 * plain names for bond columns, group_ for bond status groups, and stocks_ and indices_ for the
 * other two tables.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// One instance holds a single language at a time. Lookups depend on the key names, not on
    /// their order in the fill methods.
    /// </summary>
    public class Watchlist
    {
        /// <summary>
        /// Assigns the Russian text. Indexer assignment overwrites, so running this after
        /// FillEnglish leaves no English text behind. Any key added here must also be added to
        /// FillEnglish, or it would stay Russian after a switch to English.
        /// </summary>
        private void FillRussian()
        {
            // Text for the form's top-level choice between three views: the watchlist table, an
            // event calendar, or a map of issues.
            _translation["form_label_description"] = "Выберите данные для отображения";
            _translation["form_radio_button_watchlist"] = "WatchList";
            _translation["form_radio_button_calendar"] = "Календарь событий по вашему WatchList";
            _translation["form_radio_button_map"] = "Карта эмиссий по вашему WatchList";

            // The label and check boxes that choose which tables the watchlist view includes:
            // bonds, stocks and indices.
            _translation["form_label_watchlist_description"] = "Вывести таблицу, содержащую";

            _translation["form_check_box_bonds"] = "облигации";
            _translation["form_check_box_stocks"] = "акции";
            _translation["form_check_box_indices"] = "индексы";

            // Two alternatives for which trading venues to show for each issue: only those chosen
            // when the issue was added, or every venue where it trades.
            _translation["form_radio_button_watchlist_selected"] = "торговые площадки, выбранные в момент добавления эмиссии";
            _translation["form_radio_button_watchlist_all"] = "все торговые площадки, на которых торгуется эмиссия";

            // From/to labels framing a date period. The grouping note and the two check boxes
            // below carry the wording for removing outliers and for showing bond names on the
            // chart.
            _translation["form_label_period_from"] = "с";
            _translation["form_label_period_to"] = "по";

            _translation["form_label_emissions_description"] = "Эмиссии будут сгруппированы по валюте";

            _translation["form_check_box_remove_outliers"] = "Убрать выбросы";
            _translation["form_check_box_show_labels"] = "Вывести названия облигаций на график";

            _translation["form_button_get_data"] = "Получить данные";

            // update_watchlist_button is a separate key from form_button_get_data and has its own
            // short text, so the two buttons can be relabeled independently.
            _translation["update_watchlist_button"] = "Обновить";

            _translation["support"] = "поддержка:";
            // watchlist_on_date ends without a date or a trailing space, so any code that appends
            // a date must add its own separator; the next three keys title the three tables.
            _translation["watchlist_on_date"] = "Watchlist на";
            _translation["watchlist_bonds"] = "Облигации";
            _translation["watchlist_stocks"] = "Акции";
            _translation["watchlist_indices"] = "Индексы";

            // Bond table headers. Units appear in only a few of them, such as basis points for
            // yield change and days for duration.
            _translation["security"] = "Эмиссия";
            _translation["date"] = "Дата торгов";
            _translation["country"] = "Страна";
            _translation["issuer"] = "Эмитент";
            _translation["issue_type"] = "Вид бумаг";
            _translation["status"] = "Статус";
            _translation["currency"] = "Валюта";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "Гос. регистрационный номер";
            // This header names two values, face value and minimum lot, joined by a slash in one
            // label.
            _translation["nominal_minimum_settlement_amount"] = "Номинал / Минимальный торговый лот";
            _translation["integral_multiple"] = "Лот кратности";
            _translation["outstanding_principal_amount"] = "Непогашенный номинал";
            _translation["maturity_date"] = "Дата погашения";
            _translation["put_call_date"] = "Дата оферты (put/call)";
            _translation["coupon"] = "Ставка купона";
            _translation["coupon_size"] = "Сумма купона";
            // stock_exchange_mp and quotation_provider carry identical text in both languages, and
            // quotation_provider_trading_floor repeats the Russian word used for stock_exchange.
            // Each is still its own key, so changing one label leaves the others as they are.
            _translation["stock_exchange"] = "Биржа";
            _translation["stock_exchange_mp"] = "Поставщик котировок";
            _translation["quotation_provider"] = "Поставщик котировок";
            // The type header and the two keys after it name the kinds of quote provider: a
            // trading floor or a market participant.
            _translation["quotation_provider_type"] = "Тип поставщика котировок";
            _translation["quotation_provider_trading_floor"] = "Биржа";
            _translation["quotation_provider_market_participant"] = "Участник рынка";
            // Bid, ask and last each pair a closing-price header with a yield header for that same
            // price.
            _translation["bid"] = "Bid, закр.";
            _translation["yield_bid"] = "Доходность по цене Bid";
            _translation["ask"] = "Ask, закр.";
            _translation["yield_ask"] = "Доходность по цене Ask";
            _translation["last"] = "Last, закр.";
            _translation["yield_last"] = "Доходность по цене Last";
            _translation["average_price"] = "Цена, avg";
            _translation["market_price"] = "Рыночная цена";
            _translation["admitted_quote"] = "Признаваемая котировка";
            _translation["close"] = "Цена закрытия";
            _translation["indicative_price"] = "Индикативная цена";
            _translation["indicative_price_type"] = "Тип индикативной цены";
            // ytm_eff and yield_change are separate keys for effective yield and its change, with
            // the change given in basis points.
            _translation["ytm_eff"] = "Доходность эфф.";
            _translation["yield_change"] = "Изменение доходности, б.п.";
            _translation["aci"] = "НКД";
            // Duration is labeled in days here, while the modified duration header carries no
            // unit.
            _translation["duration"] = "Дюрация, дней";
            _translation["modified_duration"] = "Модифицированная дюрация";

            // Headings for the groups that bond rows are split into by status: outstanding,
            // redeemed early, redeemed, and rows outside any group.
            _translation["group_outstanding"] = "В обращении";
            _translation["group_early_redeemed"] = "Досрочно погашена";
            _translation["group_redeemed"] = "Погашена";
            _translation["group_outside"] = "Вне групп";

            // Stock table headers all use the stocks_ prefix, so they cannot collide with bond
            // keys that share a plain name, such as isin, date or currency.
            _translation["stocks_stock_name"] = "Название акции";
            _translation["stocks_quantity"] = "Количество";
            _translation["stocks_estimated_value"] = "Оценочная стоимость";
            _translation["stocks_date"] = "Дата торгов";
            _translation["stocks_trading_ground_quoteslist_name"] = "Биржа";
            _translation["stocks_bid"] = "Bid";
            _translation["stocks_ask"] = "Ask";
            // stocks_avar_price, the open, min and max keys, and the bid, ask and last keys keep
            // short English labels in the Russian text too.
            _translation["stocks_avar_price"] = "Avg";
            _translation["stocks_open_price"] = "Open";
            _translation["stocks_min_price"] = "Min";
            _translation["stocks_max_price"] = "Max";
            _translation["stocks_last_price"] = "Last";
            _translation["stocks_legal_close_price"] = "Цена закрытия";
            // Capitalization headers are given in millions of USD or of the trading currency;
            // turnover is in millions with no currency named.
            _translation["stocks_capitalization_usd"] = "Капитализация, млн USD";
            _translation["stocks_capitalization"] = "Капитализация в валюте торгов, млн";
            _translation["stocks_currency_name"] = "Валюта торгов";
            _translation["stocks_overturn"] = "Оборот, млн";
            _translation["stocks_agreement_number"] = "Количество сделок";
            _translation["stocks_stocks_dividends_yield_four_quarters"] = "Дивидендная доходность";
            // Last-price change over a day, a month and a year, then averages over 20, 50 and 200
            // days. The key suffixes 1, 30 and 365 match the day, month and year in the text.
            _translation["stocks_tradings_stocks_change_1_day"] = "Изменение цены Last за день";
            _translation["stocks_tradings_stocks_change_30_day"] = "Изменение цены Last за месяц";
            _translation["stocks_tradings_stocks_change_365_day"] = "Изменение цены Last за год";
            _translation["stocks_avg_price_20_day"] = "Средняя за 20 дней";
            _translation["stocks_avg_price_50_day"] = "Средняя за 50 дней";
            _translation["stocks_avg_price_200_day"] = "Средняя за 200 дней";
            _translation["stocks_begin_circulation_date"] = "Дата начала обращения";
            _translation["stocks_index_types"] = "Входит в индекс";
            _translation["stocks_stocks_liquidity"] = "Уровень ликвидности";
            _translation["stocks_stocks_calc_data_pe_ratio"] = "P/E";
            _translation["stocks_stocks_calc_data_eps"] = "EPS";
            _translation["stocks_emitents_country_name"] = "Страна";
            _translation["stocks_emitents_name"] = "Эмитент";
            _translation["stocks_emitents_branch_name"] = "Отрасль";
            // The rating header keeps M/S&P/F as a literal part of its text in both languages.
            _translation["stocks_emitents_rating"] = "Рейтинг эмитента M/S&P/F";
            _translation["stocks_stocks_kinds_name"] = "Вид бумаги";
            _translation["stocks_isin"] = "ISIN";
            _translation["stocks_state_reg_number"] = "Гос. регистрационный номер";
            _translation["stocks_ticker"] = "Тикер";
            _translation["stocks_nominal_price"] = "Номинал";
            _translation["stocks_nominal_price_currency_name"] = "Валюта номинала";
            // Nearest dividend amount, with its ex-dividend date and register closing date.
            _translation["stocks_dividend_summ"] = "Сумма ближайшего дивиденда";
            _translation["stocks_dividend_date_of_ex_dividend"] = "Экс-дивидендная дата";
            _translation["stocks_dividend_date_of_close_list"] = "Дата закрытия реестра";

            // Index table headers, each naming one attribute of an index: latest and previous
            // value with their dates, units, periodicity, region, country, category, group,
            // subgroup and source.
            _translation["indices_name"] = "Индекс";
            _translation["indices_actual_value"] = "Последнее значение индекса";
            _translation["indices_actual_date"] = "Дата последнего значения индекса";
            _translation["indices_prev_value"] = "Предыдущее значение индекса";
            _translation["indices_prev_date"] = "Дата предыдущего значения индекса";
            _translation["indices_measure_name"] = "Единицы измерения индекса";
            _translation["indices_periodicity_name"] = "Периодичность";
            _translation["indices_subregion_name"] = "Регион";
            _translation["indices_country_name"] = "Страна";
            _translation["indices_index_category_name"] = "Категория";
            // indices_index_group2_name is labeled as the group and indices_index_group_name as
            // the subgroup, so the key numbering runs opposite to the labels.
            _translation["indices_index_group2_name"] = "Группа";
            _translation["indices_index_group_name"] = "Подгруппа";
            _translation["indices_provider_name"] = "Источник";
        }

        /// <summary>
        /// Writes English text under exactly the keys FillRussian writes, in the same grouping.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_label_description"] = "Select data to display";
            _translation["form_radio_button_watchlist"] = "WatchList";
            _translation["form_radio_button_calendar"] = "Event calendar according to your WatchList";
            _translation["form_radio_button_map"] = "Bond map according to your WatchList";

            _translation["form_label_watchlist_description"] = "Display a table containing";

            _translation["form_check_box_bonds"] = "bonds";
            _translation["form_check_box_stocks"] = "stocks";
            _translation["form_check_box_indices"] = "indices";

            _translation["form_radio_button_watchlist_selected"] = "trading platforms selected at the time of adding the issue";
            _translation["form_radio_button_watchlist_all"] = "all trading platforms where the issue is traded";

            _translation["form_label_period_from"] = "from";
            _translation["form_label_period_to"] = "to";

            _translation["form_label_emissions_description"] = "Issues will be grouped by currency";

            _translation["form_check_box_remove_outliers"] = "Remove outliers";
            _translation["form_check_box_show_labels"] = "Show bond names on the chart";

            _translation["form_button_get_data"] = "Get the data";

            _translation["update_watchlist_button"] = "Update";

            _translation["support"] = "support:";
            _translation["watchlist_on_date"] = "Watchlist on";
            _translation["watchlist_bonds"] = "Bonds";
            _translation["watchlist_stocks"] = "Stocks";
            _translation["watchlist_indices"] = "Indices";

            _translation["security"] = "Security";
            _translation["date"] = "Date";
            _translation["country"] = "Country";
            _translation["issuer"] = "Issuer";
            _translation["issue_type"] = "Issue type";
            _translation["status"] = "Status";
            _translation["currency"] = "Currency";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "State registration number";
            _translation["nominal_minimum_settlement_amount"] = "Nominal / Minimum Settlement Amount";
            // The English label names par and integral multiple, while the Russian label names
            // only the lot multiple.
            _translation["integral_multiple"] = "Par, integral multiple";
            _translation["outstanding_principal_amount"] = "Outstanding principal amount";
            _translation["maturity_date"] = "Maturity date";
            _translation["put_call_date"] = "Put/call date";
            _translation["coupon"] = "Coupon, % p.a";
            _translation["coupon_size"] = "Coupon size";
            _translation["stock_exchange"] = "Stock exchange";
            _translation["stock_exchange_mp"] = "Quotes provider";
            _translation["quotation_provider"] = "Quotes provider";
            _translation["quotation_provider_type"] = "Quotes provider type";
            _translation["quotation_provider_trading_floor"] = "Trading Floor";
            _translation["quotation_provider_market_participant"] = "Market Participant";
            _translation["bid"] = "Bid (at close)";
            _translation["yield_bid"] = "Yield (Bid), %";
            _translation["ask"] = "Ask (at close)";
            _translation["yield_ask"] = "Yield (Ask), %";
            _translation["last"] = "Last (at close)";
            _translation["yield_last"] = "Yield (last)";
            _translation["average_price"] = "Weighted average price";
            _translation["market_price"] = "Market price";
            _translation["admitted_quote"] = "Admitted quote";
            _translation["close"] = "Close";
            _translation["indicative_price"] = "Indicative price";
            _translation["indicative_price_type"] = "Indicative price type";
            _translation["ytm_eff"] = "YTM (effective)";
            _translation["yield_change"] = "Yield change, bp";
            _translation["aci"] = "ACI";
            _translation["duration"] = "Duration, days";
            _translation["modified_duration"] = "Modified duration";

            _translation["group_outstanding"] = "Outstanding";
            _translation["group_early_redeemed"] = "Early redeemed";
            _translation["group_redeemed"] = "Redeemed";
            _translation["group_outside"] = "Outside groups";

            // stocks_quantity reads Amount and stocks_agreement_number reads Amount of deals, so
            // these two are told apart mainly by their key.
            _translation["stocks_stock_name"] = "Stock name";
            _translation["stocks_quantity"] = "Amount";
            _translation["stocks_estimated_value"] = "Estimated value";
            _translation["stocks_date"] = "Trading date";
            _translation["stocks_trading_ground_quoteslist_name"] = "Stock exchange";
            _translation["stocks_bid"] = "Bid";
            _translation["stocks_ask"] = "Ask";
            _translation["stocks_avar_price"] = "Avg";
            _translation["stocks_open_price"] = "Open";
            _translation["stocks_min_price"] = "Min";
            _translation["stocks_max_price"] = "Max";
            _translation["stocks_last_price"] = "Last";
            // stocks_legal_close_price reads Legal close here but plain close price in Russian.
            _translation["stocks_legal_close_price"] = "Legal close";
            _translation["stocks_capitalization_usd"] = "Capitalization, mln USD";
            _translation["stocks_capitalization"] = "Capitalization in trading currency, mln";
            _translation["stocks_currency_name"] = "Trading currency";
            _translation["stocks_overturn"] = "Turnover, mln";
            _translation["stocks_agreement_number"] = "Amount of deals";
            _translation["stocks_stocks_dividends_yield_four_quarters"] = "Dividend Yield";
            _translation["stocks_tradings_stocks_change_1_day"] = "Last price change per day";
            _translation["stocks_tradings_stocks_change_30_day"] = "Last price change per month";
            _translation["stocks_tradings_stocks_change_365_day"] = "Last price change per year";
            _translation["stocks_avg_price_20_day"] = "Average over 20 days";
            _translation["stocks_avg_price_50_day"] = "Average over 50 days";
            _translation["stocks_avg_price_200_day"] = "Average over 200 days";
            _translation["stocks_begin_circulation_date"] = "Starting circulation date";
            _translation["stocks_index_types"] = "Included in the index";
            _translation["stocks_stocks_liquidity"] = "Liquidity level";
            _translation["stocks_stocks_calc_data_pe_ratio"] = "P/E";
            _translation["stocks_stocks_calc_data_eps"] = "EPS";
            _translation["stocks_emitents_country_name"] = "Country";
            _translation["stocks_emitents_name"] = "Issuer";
            _translation["stocks_emitents_branch_name"] = "Industry";
            _translation["stocks_emitents_rating"] = "Issuer rating M/S&P/F";
            _translation["stocks_stocks_kinds_name"] = "Type of paper";
            _translation["stocks_isin"] = "ISIN";
            _translation["stocks_state_reg_number"] = "State registration number";
            _translation["stocks_ticker"] = "Ticker";
            _translation["stocks_nominal_price"] = "Denomination";
            _translation["stocks_nominal_price_currency_name"] = "Currency of denomination";
            _translation["stocks_dividend_summ"] = "Nearest dividend amount";
            _translation["stocks_dividend_date_of_ex_dividend"] = "Ex-dividend date";
            _translation["stocks_dividend_date_of_close_list"] = "Register Closing Date";

            _translation["indices_name"] = "Index";
            _translation["indices_actual_value"] = "Current index value";
            _translation["indices_actual_date"] = "Date of last index value";
            _translation["indices_prev_value"] = "Previous index value";
            _translation["indices_prev_date"] = "Date of the previous index value";
            _translation["indices_measure_name"] = "Index units";
            _translation["indices_periodicity_name"] = "Periodicity";
            _translation["indices_subregion_name"] = "Region";
            _translation["indices_country_name"] = "Country";
            _translation["indices_index_category_name"] = "Category";
            _translation["indices_index_group2_name"] = "Group";
            _translation["indices_index_group_name"] = "Subgroup";
            _translation["indices_provider_name"] = "Source";
        }

        /// <summary>
        /// Shared store for whichever language was filled last, compared case-sensitively, so
        /// stocks_isin and isin remain separate entries.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
