/*
 * Holds the interface text for a quotes-by-issue screen, in Russian and English, keyed by short
 * snake_case identifiers. The class derives from Dictionary and keeps its own private string map,
 * _translation, which is empty when an instance is built. FillRussian and FillEnglish each write
 * the same 64 keys into it in the same order, so the language of the last method run is the
 * language of every entry. Several keys, such as support, issue and currency, also appear in the
 * Issue class. Each class has its own map, so those keys neither clash nor share values.
 */
using System.Collections.Generic;

namespace ZenteVex.I18N.Translations
{
    /// <summary>
    /// Form keys carry the form_ prefix, comment_ keys hold longer explanatory notes, and the
    /// remaining keys title the columns of the quotes table.
    /// </summary>
    public class IssueQuotes : Dictionary
    {
        /// <summary>
        /// Both fill methods write into this map by indexer, so setting an existing key replaces
        /// its value and a key is never duplicated.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        /// <summary>
        /// Passes an empty string to the base constructor and does no more, so _translation holds
        /// no entries until a fill method runs.
        /// </summary>
        public IssueQuotes() : base("")
        {

        }

        /// <summary>
        /// Writes the Russian value for every key. Running it after FillEnglish replaces each
        /// English value, because both methods write the same 64 keys.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"]                      = "Котировки по выпуску";
            // form_period and period on the line below hold the same text under two keys. Changing
            // one label does not change the other.
            _translation["form_period"]                     = "Период:";
            _translation["form_identifier"]                 = "ISIN, CUSIP, гос.рег.номер:";
            _translation["form_trading_ground_checkbox"]    = "Выбрать биржу";
            _translation["form_trading_ground_label"]       = "Биржа:";
            _translation["form_button"]                     = "Получить данные";
            _translation["form_load_trading_ground_error"]  = "Не удалось получить список торговых площадок";
            _translation["support"]                         = "поддержка:";
            _translation["enter_identifier"]                = "Введите идентификатор:";
            _translation["period"]                          = "Период:";
            // The trailing space in this value separates the word from whatever text is placed
            // after it. Removing it would run the word into the following date.
            _translation["date_to"]                         = "по ";
            _translation["trading_ground_label"]            = "Биржа:";
            // This text is used for the case where no single exchange is chosen. It sits beside
            // trading_ground_label, which labels the exchange choice.
            _translation["trading_ground_label_all"]        = "Все биржи";
            _translation["get_data"]                        = "Получить данные";
            _translation["comment_identifier"]              = "Id в базе Galnerel, гос. регистрационный номер, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["comment_marketprice"]             = "С 2011 года Рыночная цена (3)";
            // The price priority is written here only as text for the reader. Nothing in this
            // class ranks prices, so if the calculation order changes, this note and its English
            // twin must be rewritten.
            _translation["comment_indicative_price"]        = "Индикативная цена используется для расчета эффективных доходностей, дюрации, модифицированной дюрации и рассчитывается, исходя из следующего приоритета цен: Средневзвешенная цена (Average), Рыночная цена (Market), Цена закрытия (Close), Признаваемая цена (Admitted), Средняя цена (Mid), Последняя цена (Last).";
            // Explains the short codes for the indicative price type, Avg, Market, Close, Adm, Mid
            // and Last. The codes themselves are spelled in Latin letters inside the Russian text.
            _translation["comment_indicative_price_type"]   = "Для обозначения вида индикативной цены, которая используется для расчетов, приняты следующие обозначения: Avg - средневзвешенная цена, Market – рыночная цена, Close - цена закрытия, Adm - признаваемая цена, Mid - cредняя цена, Last - последняя цена.";
            _translation["issue"]                           = "Эмиссия:";
            _translation["trading_ground"]                  = "Название биржи";
            _translation["security"]                        = "Бумага";
            _translation["isin"]                            = "Код ISIN";
            _translation["state_registration_number"]       = "Регистрационный номер";
            _translation["currency"]                        = "Валюта";
            _translation["trade_date"]                      = "Дата торгов";
            _translation["trading_mode"]                    = "Режим торгов";
            _translation["bid_at_close"]                    = "Котировка на покупку, закрытие (bid), %";
            _translation["ask_at_close"]                    = "Котировка на продажу, закрытие (ask), %";
            // The unit is basis points, abbreviated here in Russian.
            _translation["bid_ask_spread"]                  = "Bid-ask спред, б.п.";
            _translation["mid_price"]                       = "Цена средняя, %";
            _translation["open"]                            = "Цена открытия, %";
            _translation["min"]                             = "Цена минимальная, %";
            _translation["max"]                             = "Цена максимальная, %";
            _translation["last"]                            = "Цена последняя, %";
            _translation["weighted_average_price"]          = "Цена средневзвешенная, %";
            _translation["market_price"]                    = "Рыночная цена, %";
            // This is a second market price column, distinct from market_price on the line above,
            // and its label names pension savings in parentheses.
            _translation["market_price_2"]                  = "Рыночная цена 2 (пенс.накопл.), %";
            _translation["accepted_quote"]                  = "Признаваемая котировка, %";
            _translation["close"]                           = "Цена закрытия, %";
            _translation["indicative_price"]                = "Индикативная цена, %";
            _translation["indicative_price_type"]           = "Тип индикативной цены";
            _translation["daily_trading_volume"]            = "Оборот";
            _translation["number_of_trades"]                = "Количество сделок";
            _translation["volume_in_securities"]            = "Объем сделок в бумагах";
            _translation["current_coupon_rate"]             = "Текущая ставка купона, %";
            _translation["maturity_date"]                   = "Дата погашения";
            // Starts the yield-to-maturity columns. The effective one is based on the indicative
            // price, and the others on bid, ask, last and close.
            _translation["ytm_effective"]                   = "Доходность к погашению по инд. цене, %";
            _translation["ytm_bid"]                         = "Доходность к погашению по цене bid, %";
            _translation["ytm_ask"]                         = "Доходность к погашению по цене ask, %";
            _translation["ytm_last"]                        = "Доходность к погашению по цене last, %";
            _translation["ytm_close"]                       = "Доходность к погашению по цене закрытия, %";
            _translation["aci"]                             = "НКД";
            _translation["duration"]                        = "Дюрация";
            _translation["modified_duration"]               = "Модифицированная дюрация";
            _translation["put_call_date"]                   = "Дата оферты (put/call)";
            // Starts the yield-to-put/call columns, which mirror the yield-to-maturity keys with
            // the same five price bases.
            _translation["yield_to_put_call_effective"]     = "Доходность к оферте по инд. цене, %";
            _translation["yield_to_put_call_bid"]           = "Доходность к оферте по цене bid, % ";
            _translation["yield_to_put_call_ask"]           = "Доходность к оферте по цене ask, %";
            _translation["yield_to_put_call_last"]          = "Доходность к оферте по последней цене, %";
            _translation["yield_to_put_call_close"]         = "Доходность к оферте по цене закрытия, %";
            _translation["duration_to_put_call"]            = "Дюрация к оферте";
            _translation["modified_duration_to_put_call"]   = "Модифицированная дюрация к оферте";
            _translation["g_spread"]                        = "G-spread, б.п.";
            // The key starts with t_spread while its text names the benchmark for G-spread, paired
            // with g_spread above. It has to be looked up by the key as written.
            _translation["t_spread_benchmark"]              = "Бенчмарк для G-spread";    
        }

        /// <summary>
        /// Writes the English value for the same 64 keys that FillRussian sets. Whichever of the
        /// two runs last decides the language of every entry.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"]                      = "Issue quotes";
            _translation["form_period"]                     = "Period:";
            _translation["form_identifier"]                 = "ISIN, CUSIP, state reg. number:";
            _translation["form_trading_ground_checkbox"]    = "Choose trading floor";
            _translation["form_trading_ground_label"]       = "Trading floor:";
            _translation["form_button"]                     = "Get the data";
            // Shown when the list of trading floors cannot be loaded, as its key says. It is
            // worded as a statement rather than an error.
            _translation["form_load_trading_ground_error"]  = "No trading floor list received";
            _translation["support"]                         = "support:";
            _translation["enter_identifier"]                = "Enter the identifier:";
            _translation["period"]                          = "Period:";
            _translation["date_to"]                         = "to ";
            _translation["trading_ground_label"]            = "Trading floor:";
            _translation["trading_ground_label_all"]        = "All trading floors";
            _translation["get_data"]                        = "Get the data";
            _translation["comment_identifier"]              = "Galnerel id, state registration number, ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            // The English wording puts the year at the end, while the Russian wording puts it
            // first. The parenthesised number is kept as the same text in both.
            _translation["comment_marketprice"]             = "Market price (3) since 2011";
            _translation["comment_indicative_price"]        = "Indicative price is used to calculate the effective yield, duration, modified duration and is calculated according to the following priority of prices: weighted average price (Average), market price (Market), closing price (Close), admitted price (Admitted), middle price (Mid), last price (Last).";
            // The short codes listed here must stay spelled exactly like the Russian note, because
            // both describe the same indicative price type values.
            _translation["comment_indicative_price_type"]   = "The following designations are used for benchmark price applied for calculations: Avg – weighted average price, Market – market price, Close - closing price, Adm - admitted price, Mid - middle price, Last - last price.";
            _translation["issue"]                           = "Issue:";
            // The column title says stock exchange, while the form keys above say trading floor,
            // so the two kinds of text are edited separately.
            _translation["trading_ground"]                  = "Stock exchange";
            _translation["security"]                        = "Security";
            _translation["isin"]                            = "ISIN";
            _translation["state_registration_number"]       = "State registration number";
            _translation["currency"]                        = "Currency";
            _translation["trade_date"]                      = "Trade date";
            _translation["trading_mode"]                    = "Trading mode";
            _translation["bid_at_close"]                    = "Bid (at close), %";
            _translation["ask_at_close"]                    = "Ask (at close), %"; 
            // Uses bp for basis points, while the Issue class writes b.p. in its own spread label.
            _translation["bid_ask_spread"]                  = "Bid-ask spread, bp";
            _translation["mid_price"]                       = "Mid price, %";
            _translation["open"]                            = "Open, %";
            _translation["min"]                             = "Min, %";
            _translation["max"]                             = "Max, %";
            _translation["last"]                            = "Last, %";
            _translation["weighted_average_price"]          = "Weighted average price, %";
            _translation["market_price"]                    = "Market price, %";
            // The English label spells out pension savings, which the Russian text abbreviates.
            _translation["market_price_2"]                  = "Market price 2 (pension savings), %";
            _translation["accepted_quote"]                  = "Accepted quote, %";
            _translation["close"]                           = "Close, %";
            _translation["indicative_price"]                = "Indicative price, %";
            _translation["indicative_price_type"]           = "Indicative price type";
            _translation["daily_trading_volume"]            = "Daily trading volume";
            _translation["number_of_trades"]                = "Number of trades";
            _translation["volume_in_securities"]            = "Volume in securities";
            _translation["current_coupon_rate"]             = "Current coupon rate, %";
            _translation["maturity_date"]                   = "Maturity date";
            _translation["ytm_effective"]                   = "YTM, effective (indicative), %";
            _translation["ytm_bid"]                         = "YTM (bid), %";
            _translation["ytm_ask"]                         = "YTM (ask), %";
            _translation["ytm_last"]                        = "YTM (last), %";
            _translation["ytm_close"]                       = "YTM (close), %";
            // ACI is the English abbreviation set for the aci key. The Russian method stores its
            // own abbreviation under the same key.
            _translation["aci"]                             = "ACI";
            _translation["duration"]                        = "Duration";
            _translation["modified_duration"]               = "Modified duration";
            _translation["put_call_date"]                   = "Put/call date";
            _translation["yield_to_put_call_effective"]     = "Yield to put/call, effective (indicative), %";
            _translation["yield_to_put_call_bid"]           = "Yield to put/call (bid), %";
            _translation["yield_to_put_call_ask"]           = "Yield to put/call (ask), %";
            _translation["yield_to_put_call_last"]          = "Yield to put/call (last), %";
            _translation["yield_to_put_call_close"]         = "Yield to put/call (close), %";
            _translation["duration_to_put_call"]            = "Duration to put/call";
            _translation["modified_duration_to_put_call"]   = "Modified duration to put/call";
            // Uses the same bp unit as bid_ask_spread, so the spread columns read alike.
            _translation["g_spread"]                        = "G-spread, bp";
            // Closes the English set. A key added to FillRussian without a matching line here will
            // be missing whenever English is the language filled.
            _translation["t_spread_benchmark"]              = "G-spread benchmark";
        }
    }
}
