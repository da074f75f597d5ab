/*
 * Holds the share-information form's text in Russian and English. It covers search labels and
 * messages, issue details, trading figures, dividend columns and a chart title. Both methods write
 * the same keys into one dictionary through the indexer, so the method run last decides the
 * language of every entry.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class Stock
    {
        /// <summary>
        /// Starts empty with each instance. Repeated keys in the fill methods replace values rather
        /// than add entries.
        /// </summary>
        Dictionary<string, string> _translation = new Dictionary<string, string>();
        private void FillRussian()
        {

            _translation["form_title"] = "Информация по акции";
            _translation["form_label_identifier"] = "Название, тикер, ISIN:";
            _translation["form_button_get_data"] = "Получить данные";
            _translation["form_button_search"] = "Поиск акции";
            _translation["form_message_specify_id"] = "Пожалуйста, укажите идентификатор бумаги";
            _translation["form_message_not_found"] = "Бумага в базе не найдена";
            // The 1000-record limit is written into the text: without a separator in Russian and
            // as 1,000 in English.
            _translation["form_message_found_more_1000"] = "Найдено более 1000 записей. Пожалуйста, уточните параметры поиска";
            _translation["stock"] = "Акция:";
            _translation["support"] = "поддержка:";
            _translation["stock_information"] = "Информация по акции";
            _translation["emitent"] = "Эмитент";
            _translation["type"] = "Тип акции";
            _translation["isin"] = "ISIN";
            // The label pairs the registration number with НИН, shown as NIN in English.
            _translation["state_registration_number"] = "Рег. номер / НИН";
            _translation["sedol"] = "SEDOL";
            _translation["nominal"] = "Номинал";
            _translation["currency"] = "Валюта";
            _translation["quantity"] = "Количество";
            _translation["cusip"] = "CUSIP";
            // From here on, the keys name trading figures: exchange, ticker, date, capitalisation,
            // daily prices, volume and percent changes over a day, a month and a year.
            _translation["trading_information"] = "Информация по торгам";
            _translation["trading_floor"] = "Биржа";
            _translation["ticker"] = "Тикер";
            _translation["date"] = "Дата";
            _translation["market_cap"] = "Капитализация";
            _translation["open"] = "Открытие";
            _translation["max"] = "Максимум";
            _translation["min"] = "Минимум";
            _translation["close"] = "Закрытие";
            _translation["average"] = "Цена средняя";
            _translation["volume"] = "Объем";
            _translation["percent_per_day"] = "% за день";
            _translation["percent_per_month"] = "% за месяц";
            _translation["percent_per_year"] = "% за год";
            // Dividend columns: the year, the period, register closure dates for the meeting and
            // for the dividend, and the payment in currency and in percent.
            _translation["dividends"] = "Дивиденды";
            _translation["year"] = "Год";
            _translation["period"] = "Период";
            _translation["closure_of_registers_agm"] = "Дата закрытия реестра для ОСА";
            _translation["closure_of_registers_dividend"] = "Дата закрытия реестра для получения дивидендов";
            _translation["payment"] = "Сумма выплаты, в валюте";
            // Second assignment of 'currency' in this method, with the same text as the first. The
            // indexer keeps one entry holding this later value.
            _translation["currency"] = "Валюта";
            _translation["payment_percent"] = "Сумма выплаты, %";
            _translation["chart_title"] = "Торги за последний месяц";
        }

        /// <summary>
        /// Writes the English text for the same keys, so whichever fill method runs last decides
        /// the language.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Share information";
            _translation["form_label_identifier"] = "Name, ticker, ISIN:";
            _translation["form_button_get_data"] = "Get the data";
            _translation["form_button_search"] = "Stock search";
            _translation["form_message_specify_id"] = "Please, specify identifier";
            _translation["form_message_not_found"] = "Issue is not found in the database";
            _translation["form_message_found_more_1000"] = "More than 1,000 results found. Please, specify search options";
            _translation["stock"] = "Share:";
            _translation["support"] = "support:";
            _translation["stock_information"] = "Share information";
            _translation["emitent"] = "Issuer";
            _translation["type"] = "Share type";
            _translation["isin"] = "ISIN";
            _translation["state_registration_number"] = "Reg. number / NIN";
            _translation["sedol"] = "SEDOL";
            _translation["nominal"] = "Nominal";
            _translation["currency"] = "Currency";
            _translation["quantity"] = "Quantity";
            _translation["cusip"] = "CUSIP";
            _translation["trading_information"] = "Trading information";
            _translation["trading_floor"] = "Trading floor";
            _translation["ticker"] = "Ticker";
            _translation["date"] = "Date";
            _translation["market_cap"] = "Market cap.";
            _translation["open"] = "Open";
            _translation["max"] = "Max";
            _translation["min"] = "Min";
            _translation["close"] = "Close";
            _translation["average"] = "Average";
            _translation["volume"] = "Volume";
            _translation["percent_per_day"] = "% per day";
            _translation["percent_per_month"] = "% per month";
            _translation["percent_per_year"] = "% per year";
            _translation["dividends"] = "Dividends";
            _translation["year"] = "Year";
            _translation["period"] = "Period";
            _translation["closure_of_registers_agm"] = "Closure of registers for AGM";
            _translation["closure_of_registers_dividend"] = "Closure of registers for dividend";
            _translation["payment"] = "Payment";
            // Repeats the 'currency' assignment, as FillRussian does. Only this later value is
            // kept.
            _translation["currency"] = "Currency";
            _translation["payment_percent"] = "Payment, %";
            _translation["chart_title"] = "Last month trading results";
        }
    }
}
