/*
 * Holds the Russian and English texts for the issue-quotes dialog and its results table in one
 * string dictionary. FillRussian and FillEnglish write the same keys into the shared _translation
 * field through the indexer, which replaces existing values. The last fill to run therefore
 * decides the language of every entry. Several explanatory texts contain "\n" so they appear as
 * several lines, and the line breaks are placed separately for each language.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// Same layout as the issue-information texts: one dictionary reused for whichever language was
    /// filled last.
    /// </summary>
    public class IssueQuotes
    {
        /// <summary>
        /// Created by its initializer before any fill runs. The reference is readonly, but the
        /// entries are replaced on every fill, and lookups are case-sensitive and ordinal.
        /// </summary>
        private readonly Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Sets each key to its Russian text. Any key added here needs a twin in FillEnglish, or
        /// switching languages leaves that entry in the previous language.
        /// </summary>
        private void FillRussian()
        {
            // Form controls: title, identifier, period and exchange labels, the exchange checkbox
            // and the data button.
            _translation["form_title"]                          = "Котировки по выпуску";
            _translation["form_label_identifier"]               = "ISIN, CUSIP, гос.рег.номер:";
            // form_label_period and period hold the same text, as do the two exchange labels and
            // the two data-button keys. They are separate keys, so editing one does not change the
            // other.
            _translation["form_label_period"]                   = "Период:";
            _translation["form_label_trading_ground"]           = "Биржа:";
            _translation["form_checkbox_trading_ground"]        = "Выбрать биржу";
            _translation["form_button_get_data"]                = "Получить данные";
            _translation["form_period"]                         = "Период:";
            _translation["form_identifier"]                     = "ISIN, CUSIP, гос.рег.номер:";
            _translation["form_trading_ground_checkbox"]        = "Выбрать биржу";
            _translation["form_trading_ground_label"]           = "Биржа:";
            _translation["form_button"]                         = "Получить данные";
            _translation["form_load_trading_ground_error"]      = "Не удалось получить список торговых площадок";
            _translation["support"]                             = "поддержка:";
            _translation["enter_identifier"]                    = "Введите идентификатор:";
            _translation["period"]                              = "Период:";
            // The trailing space in "по " separates the word from the date written right after it.
            // Removing it would run the two together.
            _translation["date_to"]                             = "по ";
            _translation["trading_ground_label"]                = "Биржа:";
            // Text for the choice that covers all exchanges rather than one chosen exchange.
            _translation["trading_ground_label_all"]            = "Все биржи";
            _translation["get_data"]                            = "Получить данные";
            // The "\n" splits the identifier help into two lines after the registration number.
            // The English text breaks at a different point.
            _translation["comment_identifier"]                  = "Id в базе Galnerel, гос. регистрационный номер (state registration number),\nISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            // The "(3)" is part of the literal label text.
            _translation["comment_marketprice"]                 = "С 2011 года Рыночная цена (3)";
            // Lists the priority used to choose the indicative price: Average, Market, Close,
            // Admitted, Mid, Last. The English text gives the same order, so a change in priority
            // must be made in both.
            _translation["comment_indicative_price"]            = "Индикативная цена используется для расчета эффективных доходностей,\nдюрации, модифицированной дюрации и рассчитывается, исходя\nиз следующего приоритета цен: Средневзвешенная цена (Average),\nРыночная цена (Market), Цена закрытия (Close), Признаваемая цена (Admitted),\nСредняя цена (Mid), Последняя цена (Last).";
            // The abbreviations Avg, Market, Close, Adm, Mid and Last describe the price types
            // named in the priority text above. The two entries must stay consistent with each
            // other in both languages.
            _translation["comment_indicative_price_type"]       = "Для обозначения вида индикативной цены, которая используется для расчетов,\nприняты следующие обозначения: Avg - средневзвешенная цена,\nMarket – рыночная цена, Close - цена закрытия, Adm - признаваемая цена,\nMid - cредняя цена, Last - последняя цена.";
            _translation["issue"]                               = "Эмиссия:";
            // From here the keys label the columns of the quotes table: security identity, trade
            // date and mode, then prices, volumes, yields, durations and spreads.
            _translation["trading_ground"]                      = "Название биржи";
            _translation["security"]                            = "Бумага";
            _translation["isin"]                                = "Код ISIN";
            _translation["state_registration_number"]           = "Регистрационный номер";
            _translation["currency"]                            = "Валюта";
            _translation["trade_date"]                          = "Дата торгов";
            _translation["trading_mode"]                        = "Режим торгов";
            // The closing bid and ask are labelled as percentages. Their spread, a few entries
            // below, is in basis points, so a 0.15 point gap shows as 15.
            _translation["bid_at_close"]                        = "Котировка на покупку, закрытие (bid), %";
            _translation["ask_at_close"]                        = "Котировка на продажу, закрытие (ask), %";
            _translation["bid_ask_spread"]                      = "Bid-ask спред, б.п.";
            _translation["mid_price"]                           = "Цена средняя, %";
            _translation["open"]                                = "Цена открытия, %";
            _translation["min"]                                 = "Цена минимальная, %";
            _translation["max"]                                 = "Цена максимальная, %";
            _translation["last"]                                = "Цена последняя, %";
            _translation["weighted_average_price"]              = "Цена средневзвешенная, %";
            _translation["market_price"]                        = "Рыночная цена, %";
            // A second market price, labelled for pension savings, with its own key alongside
            // market_price.
            _translation["market_price_2"]                      = "Рыночная цена 2 (пенс.накопл.), %";
            _translation["accepted_quote"]                      = "Признаваемая котировка, %";
            _translation["close"]                               = "Цена закрытия, %";
            _translation["indicative_price"]                    = "Индикативная цена, %";
            _translation["indicative_price_type"]               = "Тип индикативной цены";
            // Volume labels: turnover, number of trades and volume counted in securities are
            // separate columns.
            _translation["daily_trading_volume"]                = "Оборот";
            _translation["number_of_trades"]                    = "Количество сделок";
            _translation["volume_in_securities"]                = "Объем сделок в бумагах";
            _translation["current_coupon_rate"]                 = "Текущая ставка купона, %";
            _translation["maturity_date"]                       = "Дата погашения";
            // The effective yield is the one computed from the indicative price, which ties it to
            // the priority text above. The bid, ask, last and close yields each use their own
            // price.
            _translation["ytm_effective"]                       = "Доходность к погашению по инд. цене, %";
            _translation["ytm_bid"]                             = "Доходность к погашению по цене bid, %";
            _translation["ytm_ask"]                             = "Доходность к погашению по цене ask, %";
            _translation["ytm_last"]                            = "Доходность к погашению по цене last, %";
            _translation["ytm_close"]                           = "Доходность к погашению по цене закрытия, %";
            // The accrued coupon interest label, with "ACI" as the English counterpart.
            _translation["aci"]                                 = "НКД";
            _translation["duration"]                            = "Дюрация";
            _translation["modified_duration"]                   = "Модифицированная дюрация";
            // Put/call fields repeat the maturity set — date, yields by price type and both
            // durations — but measured to the offer date.
            _translation["put_call_date"]                       = "Дата оферты (put/call)";
            _translation["yield_to_put_call_effective"]         = "Доходность к оферте по инд. цене, %";
            _translation["yield_to_put_call_bid"]               = "Доходность к оферте по цене bid, % ";
            _translation["yield_to_put_call_ask"]               = "Доходность к оферте по цене ask, %";
            _translation["yield_to_put_call_last"]              = "Доходность к оферте по последней цене, %";
            _translation["yield_to_put_call_close"]             = "Доходность к оферте по цене закрытия, %";
            _translation["duration_to_put_call"]                = "Дюрация к оферте";
            _translation["modified_duration_to_put_call"]       = "Модифицированная дюрация к оферте";
            // The G-spread is in basis points. The t_spread_benchmark key carries the label for
            // that spread's benchmark in both languages.
            _translation["g_spread"]                            = "G-spread, б.п.";
            _translation["t_spread_benchmark"]                  = "Бенчмарк для G-spread";
        }

        /// <summary>
        /// Sets each key to its English text, replacing the Russian values. It covers the same keys
        /// as FillRussian.
        /// </summary>
        private void FillEnglish()
        {
            // Same control keys and order as the Russian block. Only the texts differ.
            _translation["form_title"]                          = "Issue quotes";
            _translation["form_label_identifier"]               = "ISIN, CUSIP, state reg. number:";
            _translation["form_label_period"]                   = "Period:";
            _translation["form_label_trading_ground"]           = "Trading floor:";
            _translation["form_checkbox_trading_ground"]        = "Choose trading floor";
            _translation["form_button_get_data"]                = "Get the data";
            _translation["form_period"]                         = "Period:";
            _translation["form_identifier"]                     = "ISIN, CUSIP, state reg. number:";
            _translation["form_trading_ground_checkbox"]        = "Choose trading floor";
            _translation["form_trading_ground_label"]           = "Trading floor:";
            _translation["form_button"]                         = "Get the data";
            _translation["form_load_trading_ground_error"]      = "No trading floor list received";
            _translation["support"]                             = "support:";
            _translation["enter_identifier"]                    = "Enter the identifier:";
            _translation["period"]                              = "Period:";
            // Like its Russian counterpart, "to " keeps a trailing space so a following date is
            // separated from it.
            _translation["date_to"]                             = "to ";
            _translation["trading_ground_label"]                = "Trading floor:";
            _translation["trading_ground_label_all"]            = "All trading floors";
            _translation["get_data"]                            = "Get the data";
            // The "\n" falls after "ISIN RegS" here rather than after the registration number as
            // in Russian, so the two texts wrap differently.
            _translation["comment_identifier"]                  = "Galnerel id, state registration number, ISIN RegS,\nISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["comment_marketprice"]                 = "Market price (3) since 2011";
            // The same six-step priority as the Russian text, written with its own line breaks.
            _translation["comment_indicative_price"]            = "Indicative price is used to calculate the effective yield, duration,\nmodified duration and is calculated according to the following priority of prices:\nweighted average price (Average), market price (Market), closing price (Close),\nadmitted price (Admitted), middle price (Mid), last price (Last).";
            // The abbreviations match the Russian text. Here the price is called the benchmark
            // price rather than the indicative price.
            _translation["comment_indicative_price_type"]       = "The following designations are used for benchmark\nprice applied for calculations: Avg – weighted average price,\nMarket – market price, Close - closing price, Adm - admitted price,\nMid - middle price, Last - last price.";
            _translation["issue"]                               = "Issue:";
            _translation["trading_ground"]                      = "Stock exchange";
            _translation["security"]                            = "Security";
            _translation["isin"]                                = "ISIN";
            _translation["state_registration_number"]           = "State registration number";
            _translation["currency"]                            = "Currency";
            _translation["trade_date"]                          = "Trade date";
            _translation["trading_mode"]                        = "Trading mode";
            // The English column labels are shorter than the Russian ones, which spell out bid and
            // ask in words.
            _translation["bid_at_close"]                        = "Bid (at close), %";
            _translation["ask_at_close"]                        = "Ask (at close), %";
            _translation["bid_ask_spread"]                      = "Bid-ask spread, bp";
            _translation["mid_price"]                           = "Mid price, %";
            _translation["open"]                                = "Open, %";
            _translation["min"]                                 = "Min, %";
            _translation["max"]                                 = "Max, %";
            _translation["last"]                                = "Last, %";
            _translation["weighted_average_price"]              = "Weighted average price, %";
            _translation["market_price"]                        = "Market price, %";
            _translation["market_price_2"]                      = "Market price 2 (pension savings), %";
            _translation["accepted_quote"]                      = "Accepted quote, %";
            _translation["close"]                               = "Close, %";
            _translation["indicative_price"]                    = "Indicative price, %";
            _translation["indicative_price_type"]               = "Indicative price type";
            _translation["daily_trading_volume"]                = "Daily trading volume";
            _translation["number_of_trades"]                    = "Number of trades";
            _translation["volume_in_securities"]                = "Volume in securities";
            _translation["current_coupon_rate"]                 = "Current coupon rate, %";
            _translation["maturity_date"]                       = "Maturity date";
            // The effective YTM is tied to the indicative price, as in the Russian label.
            _translation["ytm_effective"]                       = "YTM, effective (indicative), %";
            _translation["ytm_bid"]                             = "YTM (bid), %";
            _translation["ytm_ask"]                             = "YTM (ask), %";
            _translation["ytm_last"]                            = "YTM (last), %";
            _translation["ytm_close"]                           = "YTM (close), %";
            _translation["aci"]                                 = "ACI";
            _translation["duration"]                            = "Duration";
            _translation["modified_duration"]                   = "Modified duration";
            _translation["put_call_date"]                       = "Put/call date";
            _translation["yield_to_put_call_effective"]         = "Yield to put/call, effective (indicative), %";
            _translation["yield_to_put_call_bid"]               = "Yield to put/call (bid), %";
            _translation["yield_to_put_call_ask"]               = "Yield to put/call (ask), %";
            _translation["yield_to_put_call_last"]              = "Yield to put/call (last), %";
            _translation["yield_to_put_call_close"]             = "Yield to put/call (close), %";
            _translation["duration_to_put_call"]                = "Duration to put/call";
            _translation["modified_duration_to_put_call"]       = "Modified duration to put/call";
            // "bp" marks basis points, matching "б.п." in Russian.
            _translation["g_spread"]                            = "G-spread, bp";
            _translation["t_spread_benchmark"]                  = "G-spread benchmark";
        }
    }
}
