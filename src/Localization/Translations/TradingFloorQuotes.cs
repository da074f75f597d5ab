/*
 * Holds the Russian and English text for a quotes-by-trading-floor form and the table it produces,
 * keyed by fixed string identifiers. FillRussian and FillEnglish each write the same set of keys
 * into one shared dictionary, so whichever ran last decides the language of every entry, and
 * running one after the other switches the language with no stale text left. The keys cover the
 * form's title, labels and button, explanatory notes, and one header per table column, with units
 * such as percent or basis points carried inside the header text.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    /// <summary>
    /// Both fill methods write into the single _translation instance, so an object holds only one
    /// language at a time. The keys are what lookups depend on, so renaming a key means renaming it
    /// in both methods.
    /// </summary>
    public class TradingFloorQuotes
    {
        /// <summary>
        /// Writes Russian text under every key. Assigning through the indexer adds a key or
        /// overwrites its earlier value, so running this after FillEnglish replaces each English
        /// entry instead of throwing on a duplicate key.
        /// </summary>
        private void FillRussian()
        {
            // Title, label and button text for the input form that picks a trading floor and a
            // date.
            _translation["form_title"] = "Котировки по бирже на дату";

            _translation["form_label_trading_ground"] = "Торговая площадка:";
            _translation["form_label_date"] = "Дата:";
            _translation["form_button_get_data"] = "Получить данные";

            // trading_ground and date carry the same text as the form_label_ keys above but are
            // separate keys, so each pair has to be edited together to stay consistent.
            _translation["support"] = "поддержка:";
            _translation["trading_ground"] = "Торговая площадка:";
            _translation["date"] = "Дата:";

            // The embedded \n characters split these notes into separate lines wherever the text
            // is shown, so where each break falls decides the layout.
            _translation["comment_identifier"] = "Id в базе Galnerel, гос. регистрационный номер (state registration number),\nISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["comment_marketprice"] = "С 2011 года Рыночная цена (3)";
            // The note states a price priority of Average, Market, Close, Admitted, Mid, Last. It
            // is only text here, so if that order changes, this string and its English twin both
            // need updating.
            _translation["comment_indicative_price"] = "Индикативная цена используется для расчета эффективных доходностей,\nдюрации, модифицированной дюрации и рассчитывается, исходя\nиз следующего приоритета цен: Средневзвешенная цена (Average),\nРыночная цена (Market), Цена закрытия (Close), Признаваемая цена (Admitted),\nСредняя цена (Mid), Последняя цена (Last).";
            // Defines the short codes Avg, Market, Close, Adm, Mid and Last in the same order as
            // the priority note above, spelled the same way in both languages.
            _translation["comment_indicative_price_type"] = "Для обозначения вида индикативной цены, которая используется для расчетов,\nприняты следующие обозначения: Avg - средневзвешенная цена,\nMarket – рыночная цена, Close - цена закрытия, Adm - признаваемая цена,\nMid - cредняя цена, Last - последняя цена.";

            // Column headers for the quotes table, one key per column. Both methods use identical
            // key names, so a column can be looked up without knowing the language.
            _translation["security"] = "Бумага";
            _translation["isin"] = "Код ISIN";
            _translation["state_registration_number"] = "Регистрационный номер";
            _translation["currency"] = "Валюта";
            _translation["trade_date"] = "Дата торгов";
            _translation["trading_mode"] = "Режим торгов";
            _translation["bid_at_close"] = "Котировка на покупку, закрытие (bid), %";
            _translation["ask_at_close"] = "Котировка на продажу, закрытие (ask), %";
            // Spreads are labeled in basis points (б.п. in Russian, bp in English), while price
            // headers use percent; the unit exists only in this text.
            _translation["bid_ask_spread"] = "Bid-ask спред, б.п.";
            _translation["mid_price"] = "Цена средняя, %";
            _translation["open"] = "Цена открытия, %";
            _translation["min"] = "Цена минимальная, %";
            _translation["max"] = "Цена максимальная, %";
            _translation["last"] = "Цена последняя, %";
            _translation["weighted_average_price"] = "Цена средневзвешенная, %";
            _translation["market_price"] = "Рыночная цена, %";
            _translation["market_price_2"] = "Рыночная цена 2 (пенс.накопл.), %";
            _translation["accepted_quote"] = "Признаваемая котировка, %";
            _translation["close"] = "Цена закрытия, %";
            _translation["indicative_price"] = "Индикативная цена, %";
            _translation["indicative_price_type"] = "Тип индикативной цены";
            _translation["daily_trading_volume"] = "Оборот";
            _translation["number_of_trades"] = "Количество сделок";
            _translation["volume_in_securities"] = "Объем сделок в бумагах";
            _translation["current_coupon_rate"] = "Текущая ставка купона, %";
            _translation["maturity_date"] = "Дата погашения";
            // Yield-to-maturity headers, one per price basis: indicative, bid, ask, last and
            // close. The put/call yields below follow the same five bases, so the two groups line
            // up.
            _translation["ytm_effective"] = "Доходность к погашению по инд. цене, %";
            _translation["ytm_bid"] = "Доходность к погашению по цене bid, %";
            _translation["ytm_ask"] = "Доходность к погашению по цене ask, %";
            _translation["ytm_last"] = "Доходность к погашению по цене last, %";
            _translation["ytm_close"] = "Доходность к погашению по цене закрытия, %";
            _translation["aci"] = "НКД";
            _translation["duration"] = "Дюрация";
            _translation["modified_duration"] = "Модифицированная дюрация";
            // Put/call date, plus the yield, duration and modified duration measured to that date
            // instead of to maturity.
            _translation["put_call_date"] = "Дата оферты (put/call)";
            _translation["yield_to_put_call_effective"] = "Доходность к оферте по инд. цене, %";
            _translation["yield_to_put_call_bid"] = "Доходность к оферте по цене bid, %";
            _translation["yield_to_put_call_ask"] = "Доходность к оферте по цене ask, %";
            _translation["yield_to_put_call_last"] = "Доходность к оферте по последней цене, %";
            _translation["yield_to_put_call_close"] = "Доходность к оферте по цене закрытия, %";
            _translation["duration_to_put_call"] = "Дюрация к оферте";
            _translation["modified_duration_to_put_call"] = "Модифицированная дюрация к оферте";
            // t_spread_benchmark is labeled as the G-spread benchmark in both languages. Keep the
            // key as it stands, since lookups use it.
            _translation["g_spread"] = "G-spread, б.п.";
            _translation["t_spread_benchmark"] = "Бенчмарк для G-spread";
        }

        /// <summary>
        /// Writes English text under exactly the keys FillRussian writes, so either method can run
        /// after the other and replace every entry.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Quotes by trading floor on date";

            _translation["form_label_trading_ground"] = "Trading floor:";
            _translation["form_label_date"] = "Date:";
            _translation["form_button_get_data"] = "Get the data";

            _translation["support"] = "support:";
            _translation["trading_ground"] = "Trading floor:";
            _translation["date"] = "Date:";

            // Same notes as the Russian versions, with the \n breaks at different words but giving
            // the same number of lines.
            _translation["comment_identifier"] = "Galnerel id, state registration number, ISIN RegS,\nISIN 144A, CUSIP RegS, CUSIP 144A";
            _translation["comment_marketprice"] = "Market price (3) since 2011";
            _translation["comment_indicative_price"] = "Indicative price is used to calculate the effective yield, duration,\nmodified duration and is calculated according to the following priority of prices:\nweighted average price (Average), market price (Market), closing price (Close),\nadmitted price (Admitted), middle price (Mid), last price (Last).";
            _translation["comment_indicative_price_type"] = "The following designations are used for benchmark\nprice applied for calculations: Avg – weighted average price,\nMarket – market price, Close - closing price, Adm - admitted price,\nMid - middle price, Last - last price.";

            _translation["security"] = "Security";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "State registration number";
            _translation["currency"] = "Currency";
            _translation["trade_date"] = "Trade date";
            _translation["trading_mode"] = "Trading mode";
            _translation["bid_at_close"] = "Bid (at close), %";
            _translation["ask_at_close"] = "Ask (at close), %";
            _translation["bid_ask_spread"] = "Bid-ask spread, bp";
            _translation["mid_price"] = "Mid price, %";
            _translation["open"] = "Open, %";
            _translation["min"] = "Min, %";
            _translation["max"] = "Max, %";
            _translation["last"] = "Last, %";
            _translation["weighted_average_price"] = "Weighted average price, %";
            _translation["market_price"] = "Market price, %";
            _translation["market_price_2"] = "Market price 2 (pension savings), %";
            _translation["accepted_quote"] = "Accepted quote, %";
            _translation["close"] = "Close, %";
            _translation["indicative_price"] = "Indicative price, %";
            _translation["indicative_price_type"] = "Indicative price type";
            _translation["daily_trading_volume"] = "Daily trading volume";
            _translation["number_of_trades"] = "Number of trades";
            _translation["volume_in_securities"] = "Volume in securities";
            _translation["current_coupon_rate"] = "Current coupon rate, %";
            _translation["maturity_date"] = "Maturity date";
            _translation["ytm_effective"] = "YTM, effective (indicative), %";
            _translation["ytm_bid"] = "YTM (bid), %";
            _translation["ytm_ask"] = "YTM (ask), %";
            _translation["ytm_last"] = "YTM (last), %";
            _translation["ytm_close"] = "YTM (close), %";
            _translation["aci"] = "ACI";
            _translation["duration"] = "Duration";
            _translation["modified_duration"] = "Modified duration";
            _translation["put_call_date"] = "Put/call date";
            _translation["yield_to_put_call_effective"] = "Yield to put/call, effective (indicative), %";
            _translation["yield_to_put_call_bid"] = "Yield to put/call (bid), %";
            _translation["yield_to_put_call_ask"] = "Yield to put/call (ask), %";
            _translation["yield_to_put_call_last"] = "Yield to put/call (last), %";
            _translation["yield_to_put_call_close"] = "Yield to put/call (close), %";
            _translation["duration_to_put_call"] = "Duration to put/call";
            _translation["modified_duration_to_put_call"] = "Modified duration to put/call";
            _translation["g_spread"] = "G-spread, bp";
            _translation["t_spread_benchmark"] = "G-spread benchmark";
        }

        /// <summary>
        /// Shared store for both languages, created once per object with the default case-sensitive
        /// ordinal comparer, so "ISIN" and "isin" would be distinct keys.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
