/*
 * Renders one venue's security quotes for one date onto a hidden worksheet as a formatted table of
 * 44 columns. Process runs the shared preparation on the caller's thread and then hands the list
 * to ProcessTask on a thread-pool thread. That task clears old data rows, writes the venue and
 * date headers, builds one row of text cells per quote and passes the rows to the base class for
 * output and finishing. The overridden properties give the base class the column widths, header
 * row heights, title keys, cell comments and title row index. The width list, the title key array
 * and the cells built per quote must keep the same order and length, because position N in each
 * describes the same column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using ZenteVex.Localization;
using ZenteVex.REST;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;

using Excel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /**
     * Класс для абстрактного листа с котировками по бирже
     */
    public sealed class TradingFloorQuotes : Main
    {
        /** конструктор класса TradingFloorQuotes */
        public TradingFloorQuotes()
            : base()
        {
            // добавляем скрытый лист
            AddSheet("GalnerelTFQuotes", true);
        }

        /** метод обновления данных текущего листа с котировками по бирже
		 * @var List<TsQuotesByPlaceAndDate> listTsQuotationsByPlaceAndDate - список котировок
         * @var string groundName - торговая площадка
         * @var string date - дата
		 */
        public void Process(List<TsQuotesByPlaceAndDate> listTsQuotationsByPlaceAndDate, string groundName, string date)
        {
            // Shared preparation runs synchronously, so it is finished before the background task
            // touches the sheet. The method then returns without waiting for the task.
            ProcessBase();
            // запускаем обработку данных в новом потоке
            Task.Run(() => { ProcessTask(listTsQuotationsByPlaceAndDate, groundName, date); })
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug(t.Exception.ToString());
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /** {@inheritDoc} */
        protected override List<float> ListColumnsWidth
        {
            // Widths are in sheet column order, 44 entries, one per title key and one per cell
            // built in ProcessTsQuotationsByPlaceAndDate. Adding or moving a column means editing
            // all three together.
            get
            {
                // A new list is built on every read, so a caller that changes it does not affect
                // later reads.
                return new List<float>
                {
                    25,     // name
                    20,     // isin
                    20,     // rgCode
                    15,     // currency
                    15,     // tradedate
                    15,     // tradingMode
                    20,     // bidAtClose
                    20,     // askAtClose
                    15,     // bidAskSpread
                    15,     // midPrice
                    15,     // open
                    15,     // low
                    15,     // high
                    15,     // last
                    20,     // weightAvgPrice
                    15,     // marketPrice
                    15,     // marketPrice2
                    15,     // admittedQuote
                    15,     // close
                    15,     // indClose
                    15,     // indClosePriceType

                    15,     // volume
                    15,     // agreementNumber
                    15,     // volumeInSecurities
                    15,     // coupon
                    15,     // matdate

                    20,     // yieldEffective
                    20,     // yieldBid
                    20,     // yieldOffer
                    20,     // yieldLast
                    20,     // yieldClose

                    15,     // Aci
                    20,     // duration
                    20,     // durationMod

                    15,     // callOfferDate

                    20,     // yieldEffectiveTo
                    20,     // yieldBidTo
                    20,     // yieldOfferTo
                    20,     // yieldLastTo
                    20,     // yieldCloseTo

                    15,     // durationTo
                    20,     // durationModTo
                    15,     // GSpread
                    15      // TSpreadBenchmark
                };
            }
        }

        /** {@inheritDoc} */
        protected override List<float> ListCellsHeight
        {
            // Six heights, one for each row up to SheetTitleRowIndex (6); the data starts below
            // them at row 7.
            get
            {
                return new List<float>
                {
                    30,     // название листа
                    15,     // заголовки
                    15,     // заголовки
                    15,     // заголовки
                    15,
                    40
                };
            }
        }


        /** {@inheritDoc} */
        protected override String[] ArraySheetTitlesKeys
        {
            // These keys are translated into the column titles. Their order must match
            // ListColumnsWidth and the cell order per quote; for example the 16th key,
            // "market_price", lines up with column P.
            get
            {
                return new String[] { "security", "isin", "state_registration_number", "currency", "trade_date", "trading_mode", "bid_at_close",
        "ask_at_close", "bid_ask_spread", "mid_price", "open", "min", "max", "last", "weighted_average_price",
        "market_price", "market_price_2", "accepted_quote", "close", "indicative_price", "indicative_price_type",
        "daily_trading_volume", "number_of_trades", "volume_in_securities", "current_coupon_rate", "maturity_date",
        "ytm_effective", "ytm_bid", "ytm_ask", "ytm_last", "ytm_close", "aci", "duration", "modified_duration", "put_call_date",
        "yield_to_put_call_effective", "yield_to_put_call_bid", "yield_to_put_call_ask", "yield_to_put_call_last", "yield_to_put_call_close",
        "duration_to_put_call", "modified_duration_to_put_call", "g_spread", "t_spread_benchmark" };
            }
        }

        /** {@inheritDoc} */
        protected override ExcelSheetCellComment[] ListComments
        {
            // The comments are tied to title-row cells by column letter, so they depend on column
            // order. P is the 16th column (market price), T the 20th (indicative price) and U the
            // 21st (indicative price type). With SheetTitleRowIndex 6 the cells are P6, T6 and U6.
            get
            {
                return new ExcelSheetCellComment[]
                {
                    // комментарий к данным ячейки марктек
                    new ExcelSheetCellComment { Cell = String.Format("P{0}", SheetTitleRowIndex), Key="comment_marketprice", isFontBold = false, FontSize = 9, Width = 190, Height = 20 },
                    new ExcelSheetCellComment { Cell = String.Format("T{0}", SheetTitleRowIndex), Key="comment_indicative_price", isFontBold = false, FontSize = 9, Width = 190, Height = 110 },
                    new ExcelSheetCellComment { Cell = String.Format("U{0}", SheetTitleRowIndex), Key="comment_indicative_price_type", isFontBold = false, FontSize = 9, Width = 190, Height = 110 }
                    
                };
            }
        }

        /** {@inheritDoc} */
        protected override Int32 SheetTitleRowIndex
        {
            // Row 6 holds the column titles. The cleanup start, the ListComments cells and the
            // first data row (7) are all derived from this value.
            get
            {
                return 6;
            }
        }

        /** метод обновления данных текущего листа с котировками по бирже (для вызова в отдельном потоке)
         * @var List<TsQuotesByPlaceAndDate> listTsQuotationsByPlaceAndDate - список котировок
         * @var string groundName - торговая площадка
         * @var string date - дата
         */
        private void ProcessTask(List<TsQuotesByPlaceAndDate> listTsQuotationsByPlaceAndDate, string groundName, string date)
        {
            // Runs on the thread-pool thread started by Process, so every Excel call below is made
            // from that thread.
            Logger.Instance.Debug("Запущен поток для обновления данных по котировкам по бирже");

            // количество строк более шести, проводим очистку листа
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // Data rows exist only when the used range extends past the title row. The
                // bottom-right corner of the area to clear is built from the used range's column
                // count and row count. For example, 44 columns and 120 rows give the name for
                // column 44 followed by "120".
                String rangeName = String.Concat(GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count), ExcelSheet.UsedRange.Rows.Count);
                // Clearing starts at the row after the titles (A7). The header rows and column
                // titles survive a refresh, and only quotes left from an earlier, possibly longer,
                // list are removed.
                CleanRange(String.Concat("A", SheetTitleRowIndex + 1), rangeName);
            }

            // обрабатываем данные
            ProcessHeaders(groundName, date, 1, 3);
            // Headers go to rows 3 and 4 of column A, and quotes start at column 1, row 7. Headers
            // and PrepareSheetAfterLoading run even when the quote list is null or empty; in that
            // case only the data call writes nothing.
            ProcessTsQuotationsByPlaceAndDate(listTsQuotationsByPlaceAndDate, 1, SheetTitleRowIndex + 1);
            // обработка данных листа после загрузки
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по котировкам по бирже", "", 0, 1);
        }


        /** добавление заголовков
         * @var string groundName - торговая площадка
         * @var string date - дата
         * @var int startColumn - начинаем с колонки
         * @var int startRow - начинаем со строки
         */
        private void ProcessHeaders(String groundName, String date, Int32 startColumn, Int32 startRow)
        {
            // заголовок 1
            String[] titles = LocalizationProvider.Translate(Name, default(ELanguage), "trading_ground", "date");
            // Both header lines share one style object taken from the helper.
            Excel.Style style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            String colName = GetExcelColumnName(startColumn);
            // The first header line goes to startRow and the second to startRow + 1 in the same
            // column. With startColumn 1 and startRow 3, that is A3 and then A4.
            ExcelRange = ExcelSheet.Cells[String.Format("{0}{1}", colName, startRow)];
            // The translated "trading_ground" label and the venue name are joined by a space. A
            // null groundName concatenates as empty, leaving the label and a trailing space.
            ExcelRange.Value2 = titles[0] + " " + groundName;
            ExcelRange.Style = style;

            // заголовок 2
            ExcelRange = ExcelSheet.Cells[String.Format("{0}{1}", colName, startRow + 1)];
            // The date is shown exactly as the string passed to Process; it is not parsed or
            // reformatted.
            ExcelRange.Value2 = titles[1] + " " + date;
            ExcelRange.Style = style;
        }

        /** обработка данных котировок
         * @var List<TsQuotesByPlaceAndDate> listEmissionTsQuotesByPeriodData - список данных котировок
         * @var int startColumn - начинаем с колонки
         * @var int startRow - начинаем со строки
         */
        private void ProcessTsQuotationsByPlaceAndDate(List<TsQuotesByPlaceAndDate> listEmissionTsQuotesByPeriodData, Int32 startColumn, Int32 startRow)
        {
            // данных нет
            if (listEmissionTsQuotesByPeriodData == null || listEmissionTsQuotesByPeriodData.Count < 1)
            {
                // Null or empty input ends here without writing any row. The listUse[0] access
                // further down relies on this guard, because it needs at least one row.
                Logger.Instance.Debug("Данные по котировкам не найдены");
                return;
            }
            // данные есть - отобразим их
            Logger.Instance.Debug("Данные по котировкам найдены, обрабатываем");

            // построим общие настройки для ячеек
            SheetColumnSettings dateSettings = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center); // дата
            SheetColumnSettings textSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right); // текст выравниваем по правому краю
            SheetColumnSettings intSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center); // для целых чисел
            // Number formats come from the settings object in each cell's tuple, not from the
            // field's type. priceSettings (4) is used for prices and the ytm-based bid, offer,
            // last and close yields. percentSettings (2) covers spreads, turnover, the effective
            // yield and the yields and duration to the offer date. responseSettings (1) is used
            // for the modified durations.
            SheetColumnSettings responseSettings = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 1 }; // матдюрация
            SheetColumnSettings percentSettings = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 2 }; // проценты
            SheetColumnSettings priceSettings = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 4 }; // цена
            // Only the coupon rate and the accrued interest (Nkd) columns use a minimum rather
            // than a fixed number of decimals.
            SheetColumnSettings numericSettings = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) { MinimumNumericLength = 2 }; // числа
            SheetColumnSettings intNumericSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right, EColumnFormattingType.IntNumeric);
            SheetColumnSettings documentSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize);
            // Built from the enum's default (zero) value. It is used for the ISIN, registration
            // number and currency columns.
            SheetColumnSettings fixedSettings = new SheetColumnSettings(default(EColumnFormattingType));

            // собираем данные в заранее созданную таблицу
            List<Tuple<String, SheetColumnSettings>[]> listUse = new List<Tuple<String, SheetColumnSettings>[]>();
            // добавим данные
            foreach (TsQuotesByPlaceAndDate element in listEmissionTsQuotesByPeriodData)
            {
                // конвертируем некоторые данные
                Double? yieldEffective = element.ClearanceProfitEffect != null ? element.ClearanceProfitEffect * 100 : null;
                // Yields from the service are multiplied by 100 for display, so a YtmBid of 0.0753
                // is written as 7.53, and null stays null. All numbers in a row become text
                // through ToString() under the worker thread's current culture, so the decimal
                // separator follows that culture.
                Double? yieldBid = element.YtmBid != null ? element.YtmBid * 100 : null;
                Double? yieldOffer = element.YtmOffer != null ? element.YtmOffer * 100 : null;
                Double? yieldLast = element.YtmLast != null ? element.YtmLast * 100 : null;
                Double? yieldClose = element.YtmClose != null ? element.YtmClose * 100 : null;

                // The same scaling applies to the yields to the offer or call date, which fill the
                // five columns after OfferDate.
                Double? yieldEffectiveTo = element.OfferProfitEffect != null ? element.OfferProfitEffect * 100 : null;
                Double? yieldBidTo = element.YtoBid != null ? element.YtoBid * 100 : null;
                Double? yieldOfferTo = element.YtoOffer != null ? element.YtoOffer * 100 : null;
                Double? yieldLastTo = element.YtoLast != null ? element.YtoLast * 100 : null;
                Double? yieldCloseTo = element.YtoClose != null ? element.YtoClose * 100 : null;

                // Duration is rounded to a whole number using Math.Round's default midpoint rule,
                // which rounds to even: 123.5 becomes 124 and 122.5 becomes 122. A null duration
                // stays null.
                Int32? duration = element.Dur != null ? (Int32)Math.Round((Double)element.Dur) : (Int32?)null;

                // The G-spread column shows GSpread when it is present and falls back to TSpread
                // otherwise. When both are null the cell text is null.
                Double? gSpread = element.GSpread ?? element.TSpread;

                // массив для отображения
                listUse.Add(new Tuple<String, SheetColumnSettings>[] {
                    // параметры таблицы, типы данных, параметры отображения
                    // Название эмиссии
                    new Tuple<String, SheetColumnSettings>( element.Document, documentSettings ),
                    // ISINCode
                    new Tuple<String, SheetColumnSettings>( element.ISINCode, fixedSettings ),
                    // RegistrationNumber
                    new Tuple<String, SheetColumnSettings>( element.StateRegNumber, fixedSettings ),
                    // Валюта 
                    new Tuple<String, SheetColumnSettings>( element.CurrencyName, fixedSettings ),
                    // Дата котировки
                    new Tuple<String, SheetColumnSettings>( element.Date, dateSettings ),
                    // РежимТоргов
                    new Tuple<String, SheetColumnSettings>( element.BoardName, intSettings ),

                    // Bid Price (или просто Bid)
                    new Tuple<String, SheetColumnSettings>( element.BuyingQuote?.ToString(), priceSettings ),
                    // Offer (или Ask Price или просто Ask)
                    new Tuple<String, SheetColumnSettings>( element.SellingQuote?.ToString(), priceSettings ),
                    // Ask-Bid Spread
                    new Tuple<String, SheetColumnSettings>( element.BidAskSpread?.ToString(), percentSettings),
                    // Средняя цена
                    new Tuple<String, SheetColumnSettings>( element.MidPrice?.ToString(), priceSettings),
                    // Цена открытия
                    new Tuple<String, SheetColumnSettings>( element.OpenPrice?.ToString(), priceSettings ),
                    // Минимальная цена сделки
                    new Tuple<String, SheetColumnSettings>( element.MinPrice?.ToString(), priceSettings ),
                    // Максимальная цена сделки
                    new Tuple<String, SheetColumnSettings>( element.MaxPrice?.ToString(), priceSettings ),
                    // Цена последней сделки
                    new Tuple<String, SheetColumnSettings>( element.LastPrice?.ToString(), priceSettings ),
                    // Средневзвешенная цена (или просто Средняя цена)
                    new Tuple<String, SheetColumnSettings>( element.AvarPrice?.ToString(), priceSettings ),
                    // Рыночная цена (или просто маркет прайс, “грязная”)
                    new Tuple<String, SheetColumnSettings>( element.MarketPrice?.ToString(), priceSettings ),
                    // Рыночная цена 2 (или просто маркет прайс 2, “грязная”)
                    new Tuple<String, SheetColumnSettings>( element.MarketPrice2?.ToString(), priceSettings ),
                    // Допущенная котировка (или просто Цена)
                    new Tuple<String, SheetColumnSettings>( element.AdmittedQuote?.ToString(), priceSettings ),
                    // Цена CLOSE
                    new Tuple<String, SheetColumnSettings>( element.LegalClosePrice?.ToString(), priceSettings ),
                    // Индикативная цена
                    new Tuple<String, SheetColumnSettings>( element.IndicativePrice?.ToString(), priceSettings ),
                    // Тип индикативной цены
                    new Tuple<String, SheetColumnSettings>( element.IndicativePriceType, intSettings ),
                    // Объем сделки
                    new Tuple<String, SheetColumnSettings>( element.Overturn?.ToString(), percentSettings ),
                    // Количество сделок
                    new Tuple<String, SheetColumnSettings>( element.AgreementNumber != null ? ((Int32)element.AgreementNumber).ToString() : null, intNumericSettings ),
                    // Объем в ценных бумагах
                    new Tuple<String, SheetColumnSettings>( element.Volume?.ToString(), intNumericSettings ),
                    // Купонная ставка
                    new Tuple<String, SheetColumnSettings>( element.EmissionCouponRate?.ToString(), numericSettings ),

                    // Дата погашения (для облигаций)
                    new Tuple<String, SheetColumnSettings>( element.MaturityDate, dateSettings ),
                    // Доходность к погашению
                    new Tuple<String, SheetColumnSettings>( yieldEffective.HasValue ? yieldEffective.Value.ToString() : null, percentSettings ),
                    // yieldBid
                    new Tuple<String, SheetColumnSettings>( yieldBid.HasValue ? yieldBid.Value.ToString() : null, priceSettings ),
                    // yieldOffer
                    new Tuple<String, SheetColumnSettings>( yieldOffer.HasValue ? yieldOffer.Value.ToString() : null, priceSettings ),
                    // yieldLast
                    new Tuple<String, SheetColumnSettings>( yieldLast.HasValue ? yieldLast.Value.ToString() : null, priceSettings ),
                    // yieldClose
                    new Tuple<String, SheetColumnSettings>( yieldClose.HasValue ? yieldClose.Value.ToString() : null, priceSettings ),
                    // НКД
                    new Tuple<String, SheetColumnSettings>( element.Nkd?.ToString(), numericSettings ),
                    // Дюрация (для облигаций)
                    new Tuple<String, SheetColumnSettings>( duration.HasValue ? duration.Value.ToString() : null, intNumericSettings ),
                    // Модифицированная дюрация (для облигаций)
                    new Tuple<String, SheetColumnSettings>( element.DurMod?.ToString(), responseSettings ),

                    // Дата оферты / колла
                    new Tuple<String, SheetColumnSettings>( element.OfferDate, dateSettings ),
                    
                    // yieldEffective
                    new Tuple<String, SheetColumnSettings>( yieldEffectiveTo.HasValue ? yieldEffectiveTo.Value.ToString() : null, percentSettings ),
                    // yieldBid
                    new Tuple<String, SheetColumnSettings>( yieldBidTo.HasValue ? yieldBidTo.Value.ToString() : null, percentSettings ),
                    // yieldOffer
                    new Tuple<String, SheetColumnSettings>( yieldOfferTo.HasValue ? yieldOfferTo.Value.ToString() : null, percentSettings ),
                    // yieldLast
                    new Tuple<String, SheetColumnSettings>( yieldLastTo.HasValue ? yieldLastTo.Value.ToString() : null, percentSettings ),
                    // yieldClose
                    new Tuple<String, SheetColumnSettings>( yieldCloseTo.HasValue ? yieldCloseTo.Value.ToString() : null, percentSettings ),

                    // Дюрация к оферте / сколу (для облигаций)
                    new Tuple<String, SheetColumnSettings>( element.DurTo?.ToString(), percentSettings ),
                    // Модифицированная дюрация к оферте / сколу (для облигаций)
                    new Tuple<String, SheetColumnSettings>( element.DurModTo?.ToString(), responseSettings ),
                    // G-спред (или T-спред)
                    new Tuple<String, SheetColumnSettings>( gSpread?.ToString(), percentSettings ),
                    // Бенчмарк T-спреда
                    new Tuple<String, SheetColumnSettings>( element.TSpreadBenchmarkDocument?.ToString(), textSettings )
                });
            }

            // установим заранее настройки колонок для автонастройки
            List<SheetColumnSettings> listColumnSettings = listUse[0].Select(c => c.Item2).ToList();
            // Every row uses the same settings objects in the same positions, so the first row's
            // settings describe all 44 columns. They are registered before any row is written.
            SetFieldSettings(listColumnSettings);

            // All rows are passed at once, in the order of the incoming quote list, starting at
            // the given column and the row below the titles.
            UseFieldsForRows(startColumn, startRow, listUse);
        }
    }
}
