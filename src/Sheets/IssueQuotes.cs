/*
 * Fills one worksheet with a bond issue's quotes for a period. Process prepares the sheet and
 * hands the work to a background task. That task clears old rows below the title row, writes three
 * header lines, then turns each quote into a row of formatted string cells. Quotes are first
 * filtered and ordered by date, newest first, then by trading ground, and every row uses the same
 * per-column settings. The column widths, title keys and field order of each row all describe the
 * same 41 columns, A to AO, and must stay aligned.
 */
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets {
    public sealed class IssueQuotes : Includes.Main {
        public IssueQuotes() {
            AddSheet("GalnerelIssueQuotes", true);
        }

        /// <summary>
        /// Returns as soon as ProcessBase has run and the task is queued, before any cell is
        /// written. The task is not awaited, so callers see neither its completion nor any
        /// exception it throws.
        /// </summary>
        public void Process(List<EmissionTsQuotesByPeriod> listEmissionTsQuotesByPeriodData, string emissionName,
            string dateStart, string dateEnd, string groundName = null) {
            // ProcessBase runs on the calling thread before the task is started, so its work is
            // finished before the background filling begins.
            ProcessBase();

#pragma warning disable CS4014 // Так как этот вызов не ожидается, выполнение существующего метода продолжается до возвращения вызова
            Task.Run(() => ProcessTask(listEmissionTsQuotesByPeriodData, emissionName, dateStart,
                dateEnd, groundName));
#pragma warning restore CS4014 // Так как этот вызов не ожидается, выполнение существующего метода продолжается до возвращения вызова
        }

        /// <summary>
        /// One width per column, 41 in all from A to AO, in the same order as ArraySheetTitlesKeys
        /// and the row fields. Adding a column means adding an entry in all three places.
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float>() {
            14, // A
            20, // B
            14, // C
            20, // D
            20, // E
            10, // F
            14, // G
            14, // H
            14, // I
            14, // J
            14, // K
            20, // L
            20, // M
            20, // N
            20, // O
            20, // P
            20, // Q
            20, // R
            20, // S
            20, // T
            20, // U
            20, // V
            20, // W
            20, // X
            20, // Y
            20, // Z
            20, // AA
            20, // AB
            14, // AC
            14, // AD
            20, // AE
            14, // AF
            20, // AG
            20, // AH
            20, // AI
            20, // AJ
            20, // AK
            13, // AL
            20, // AM
            14, // AN
            20, // AO
        };
        /// <summary>
        /// Seven entries, the same count as the rows up to and including SheetTitleRowIndex (7).
        /// The tallest, 40, is the last of them.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>() {
            30,
            15,
            15,
            15,
            15,
            15,
            40
        };

        /// <summary>
        /// Localization keys for the column titles written on SheetTitleRowIndex. Position n names
        /// column n, so the order must match the fields built for each row in
        /// ProcessEmissionTsQuotesByPeriod.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new string[] {
            "trade_date", // "A7", A
            "trading_ground", // "B7", B
            "trading_mode", // "C7", C
            "bid_at_close", // "D7", D
            "ask_at_close", // "E7", E
            "bid_ask_spread", // "F7", F
            "mid_price", // "G7", G
            "open", // "H7", H
            "min", // "I7", I
            "max", // "J7", J
            "last", // "K7", K
            "weighted_average_price", // "L7", L
            "market_price", // "M7", M
            "market_price_2", // "N7", N
            "accepted_quote", // "O7", O
            "close", // "P7", P
            "indicative_price", // "Q7", Q
            "indicative_price_type", // "R7", R
            "daily_trading_volume", // "S7", S
            "number_of_trades", // "T7", T
            "volume_in_securities", // "U7", U
            "current_coupon_rate", // "V7", V
            "maturity_date", // "W7", W
            "ytm_effective", // "X7", X
            "ytm_bid", // "Y7", Y
            "ytm_ask", // "Z7", Z
            "ytm_last", // "AA7", AA
            "ytm_close", // "AB7", AB
            "aci", // "AC7", AC
            "duration", // "AD7", AD
            "modified_duration", // "AE7", AE
            "put_call_date", // "AF7", AF
            "yield_to_put_call_effective", // "AG7", AG
            "yield_to_put_call_bid", // "AH7", AH
            "yield_to_put_call_ask", // "AI7", AI
            "yield_to_put_call_last", // "AJ7", AJ
            "yield_to_put_call_close", // "AK7", AK
            "duration_to_put_call", // "AL7", AL
            "modified_duration_to_put_call", // "AM7", AM
            "g_spread", // "AN7", AN
            "t_spread_benchmark", // "AO7", AO
        };

        /// <summary>
        /// Notes attached to three title cells. The addresses are built from SheetTitleRowIndex, so
        /// they follow the title row. The letters M, Q and R must keep pointing at the market
        /// price, indicative price and indicative price type columns.
        /// </summary>
        protected override ExcelSheetCellComment[] ListComments => new ExcelSheetCellComment[] {
            new ExcelSheetCellComment() {
                Cell = $"M{SheetTitleRowIndex}",
                Key = "comment_marketprice",
                isFontBold = false,
                FontSize = 9,
                Width = 190,
                Height = 20
            },
            new ExcelSheetCellComment() {
                Cell = $"Q{SheetTitleRowIndex}",
                Key = "comment_indicative_price",
                isFontBold = false,
                FontSize = 9,
                Width = 190,
                Height = 110
            },
            new ExcelSheetCellComment() {
                Cell = $"R{SheetTitleRowIndex}",
                Key = "comment_indicative_price_type",
                isFontBold = false,
                FontSize = 9,
                Width = 190,
                Height = 110
            }
        };
        /// <summary>
        /// ListComments follows this value. The A8 cleanup start, the more-than-7 test in
        /// ProcessTask and the default startRow of 8 in ProcessEmissionTsQuotesByPeriod are fixed
        /// numbers and must change with it.
        /// </summary>
        protected override int SheetTitleRowIndex => 7;

        private void ProcessTask(List<EmissionTsQuotesByPeriod> listEmissionTsQuotesByPeriodData, string emissionName,
            string dateStart, string dateEnd, string groundName) {
            Logger.Instance.Debug( "Запущен поток для обновления данных по котировкам для эмисии");
            // Clears only when the used range reaches below the title row. The cleared area runs
            // from A8 to the last used column and the used row count: 41 used columns and 20 rows
            // give A8:AO20. Headers and titles in rows 1 to 7 are left in place.
            if(ExcelSheet.UsedRange.Rows.Count>7) {
                string lastCell = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A8", lastCell);
            }

            // Order matters: old data is cleared before the headers and new rows are written, and
            // PrepareSheetAfterLoading runs only after every cell has been filled.
            ProcessHeaders(emissionName, dateStart, dateEnd, groundName);
            ProcessEmissionTsQuotesByPeriod(listEmissionTsQuotesByPeriodData);
            PrepareSheetAfterLoading();
            Logger.Instance.Debug( "Поток закончил обновление данных по котировкам для эмисии");
            
        }

        /// <summary>
        /// Writes three labelled lines in one column: issue, period and trading ground, each with
        /// the header style. With the defaults they go to A3, A4 and A5.
        /// </summary>
        private void ProcessHeaders(string emissionName, string dateStart, string dateEnd, string groundName, 
            int startColumn = 1, int startRow = 3) {

            // The returned labels are used in the order the keys are passed: index 0 is the
            // all-grounds label, 1 the issue, 2 the period and 3 the trading ground.
            string[] headers = LocalizationProvider.Translate(Name, ELanguage.Russian, "trading_ground_label_all",
                "issue", "period", "trading_ground_label");

            // A null or empty ground name is replaced by the all-grounds label, so the third
            // header line is never left without a value.
            if (string.IsNullOrEmpty(groundName))
                groundName = headers[0];

            Style headerStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            var index = GetExcelColumnName(startColumn);
            // ExcelRange is a shared member that is reassigned for each header cell before its
            // value and style are set.
            ExcelRange = ExcelSheet.Range[$"{index}{startRow}"];
            ExcelRange.Value2 = $"{headers[1]} {emissionName}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{index}{startRow + 1}"];
            // The period strings are written exactly as given, joined as "start - end". They are
            // neither parsed nor checked.
            ExcelRange.Value2 = $"{headers[2]} {dateStart} - {dateEnd}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{index}{startRow + 2}"];
            ExcelRange.Value2 = $"{headers[3]} {groundName}";
            ExcelRange.Style = headerStyle;
        }

        /// <summary>
        /// Turns the sorted quotes into one array of (text, settings) pairs per row and passes them
        /// to UseFieldsForRows, starting at column 1, row 8.
        /// </summary>
        private void ProcessEmissionTsQuotesByPeriod(List<EmissionTsQuotesByPeriod> listEmissionTsQuotesByPeriodData, int startColumn = 1,
            int startRow = 8) {

            List<EmissionTsQuotesByPeriod> listSortedEmissionTsQuotesByPeriodData = SortIssueQuotesData(listEmissionTsQuotesByPeriodData);

            // Nothing is written when no quote survives sorting. After the earlier cleanup, the
            // sheet then holds only its headers and titles.
            if(listSortedEmissionTsQuotesByPeriodData == null || listSortedEmissionTsQuotesByPeriodData.Count == 0) {
                Logger.Instance.Debug( "Данные по котировкам не найдены");
                return;
            }
            Logger.Instance.Debug( "Данные по котировкам найдены, обрабатываем");

            // Shared column settings: t1 is centred dates. t2 and t3 are auto-sized text, right-
            // and centre-aligned. f, f2 and f3 are right-aligned numbers with fixed lengths 1, 2
            // and 4. f4 has a minimum length of 2, and f5 is auto-sized integers.
            SheetColumnSettings t1 = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center);
            SheetColumnSettings t2 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right);
            SheetColumnSettings t3 = new SheetColumnSettings(EColumnFormattingType.AutoSize,EColumnFormattingType.Center);
            SheetColumnSettings f  = new SheetColumnSettings( EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 1 };
            SheetColumnSettings f2 = new SheetColumnSettings( EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 2 };
            SheetColumnSettings f3 = new SheetColumnSettings( EColumnFormattingType.Right, EColumnFormattingType.Numeric) { FixedNumericLength = 4 };
            SheetColumnSettings f4 = new SheetColumnSettings( EColumnFormattingType.Right, EColumnFormattingType.Numeric) { MinimumNumericLength = 2 };
            SheetColumnSettings f5 = new SheetColumnSettings( EColumnFormattingType.AutoSize, EColumnFormattingType.Right, EColumnFormattingType.IntNumeric);
            List<Tuple<string, SheetColumnSettings>[]> fieldsData = new List<Tuple<string, SheetColumnSettings>[]>();

            foreach (var emissionTsQuotesByPeriod in listSortedEmissionTsQuotesByPeriodData) {
                // Yield fields are multiplied by 100, so a stored 0.0753 is written as 7.53. A
                // null value stays null through the multiplication and the ?.ToString() below.
                var pc1 = emissionTsQuotesByPeriod.ClearanceProfitEffect * 100;
                var pc3 = emissionTsQuotesByPeriod.YtmBid * 100;
                var pc4 = emissionTsQuotesByPeriod.YtmOffer * 100;
                var pc5 = emissionTsQuotesByPeriod.YtmLast * 100;
                var pc6 = emissionTsQuotesByPeriod.YtmClose * 100;
                var pc7 = emissionTsQuotesByPeriod.OfferProfitEffect * 100;
                var pc31 = emissionTsQuotesByPeriod.YtoBid * 100;
                var pc32 = emissionTsQuotesByPeriod.YtoOffer * 100;
                var pc33 = emissionTsQuotesByPeriod.YtoLast * 100;
                var pc34 = emissionTsQuotesByPeriod.YtoClose * 100;
                // The g_spread column shows GSpread when it is present and falls back to TSpread.
                // For example, a null GSpread with a TSpread of 1.2 writes 1.2.
                var t39 = (emissionTsQuotesByPeriod.GSpread != null ? emissionTsQuotesByPeriod.GSpread : emissionTsQuotesByPeriod.TSpread);

                // Field order is column order, A to AO, and must match ArraySheetTitlesKeys and
                // ListColumnsWidth. Every value becomes text, and ?.ToString() turns a missing
                // number into null.
                fieldsData.Add(new Tuple<string, SheetColumnSettings>[] {
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.Date, t1), // "A8", A
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.TradingGroundName, t2), // "B8", B
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.BoardName, t3), // "C8", C
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.BuyingQuote?.ToString(), f3), // "D8", D
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.SellingQuote?.ToString(), f3), // "E8", E
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.BidAskSpread?.ToString(), f2), // "F8", F
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MidPrice?.ToString(), f3), // "G8", G
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.OpenPrice?.ToString(), f3), // "H8", H
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MinPrice?.ToString(), f3), // "I8", I
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MaxPrice?.ToString(), f3), // "J8", J
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.LastPrice?.ToString(), f3), // "K8", K
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.AvarPrice?.ToString(), f3), // "L8", L
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MarketPrice?.ToString(), f3), // "M8", M
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MarketPrice2?.ToString(), f3), // "N8", N
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.AdmittedQuote?.ToString(), f3), // "O8", O
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.LegalClosePrice?.ToString(), f3), // "P8", P
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.IndicativePrice?.ToString(), f3), // "Q8", Q
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.IndicativePriceType, t3), // "R8", R
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.Overturn?.ToString(), f2), // "S8", S
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.AgreementNumber?.ToString(), f5), // "T8", T
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.Volume?.ToString(), f5), // "U8", U
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.EmissionCouponRate?.ToString(), f4), // "V8", V
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.MaturityDate, t1), // "W8", W
                    new Tuple<string, SheetColumnSettings>(pc1?.ToString(), f2), // "X8", X
                    new Tuple<string, SheetColumnSettings>(pc3?.ToString(), f3), // "Y8", Y
                    new Tuple<string, SheetColumnSettings>(pc4?.ToString(), f3), // "Z8", Z
                    new Tuple<string, SheetColumnSettings>(pc5?.ToString(), f3), // "AA8", AA
                    new Tuple<string, SheetColumnSettings>(pc6?.ToString(), f3), // "AB8", AB
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.Nkd?.ToString(), f4), // "AC8", AC
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.Dur?.ToString(), f2), // "AD8", AD
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.DurMod?.ToString(), f), // "AE8", AE
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.OfferDate, t1), // "AF8", AF
                    new Tuple<string, SheetColumnSettings>(pc7?.ToString(), f2), // "AG8", AG
                    new Tuple<string, SheetColumnSettings>(pc31?.ToString(), f2), // "AH8", AH
                    new Tuple<string, SheetColumnSettings>(pc32?.ToString(), f2), // "AI8", AI
                    new Tuple<string, SheetColumnSettings>(pc33?.ToString(), f2), // "AJ8", AJ
                    new Tuple<string, SheetColumnSettings>(pc34?.ToString(), f2), // "AK8", AK
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.DurTo?.ToString(), f2), // "AL8", AL
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.DurModTo?.ToString(), f), // "AM8", AM
                    new Tuple<string, SheetColumnSettings>(t39?.ToString(), f2), // "AN8" AN
                    new Tuple<string, SheetColumnSettings>(emissionTsQuotesByPeriod.TSpreadBenchmarkDocument?.ToString(), t2), // "AO8" AO
                });
            }

            // Settings are read from the first row only. This holds because every row uses the
            // same settings object in each position. fieldsData always has at least one row here,
            // because an empty list returned earlier.
            var listFieldSetting = fieldsData[0].Select(c => c.Item2).ToList();
            SetFieldSettings(listFieldSetting);

            UseFieldsForRows( startColumn, startRow, fieldsData );
        }

        /// <summary>
        /// Returns null for null or empty input. Otherwise it drops quotes without a trading ground
        /// or date and orders the rest by Date, descending. Within each date it orders by
        /// TradingGroundName, ascending, and flattens the groups back into one list. That list is
        /// empty if every quote was dropped.
        /// </summary>
        private List<EmissionTsQuotesByPeriod> SortIssueQuotesData(List<EmissionTsQuotesByPeriod> listEmissionTsQuotesByPeriodData) {
            if(listEmissionTsQuotesByPeriodData == null || listEmissionTsQuotesByPeriodData.Count < 1)
                return null;

            // Dates are compared as strings, so newest-first holds only when the Date text sorts
            // the way the dates do, as a year-month-day form does. Quotes sharing both date and
            // ground keep their input order, because GroupBy and OrderBy keep it.
            return listEmissionTsQuotesByPeriodData.Where(c => !string.IsNullOrEmpty(c.TradingGroundName) && !string.IsNullOrEmpty(c.Date))
                .GroupBy(c => c.Date).OrderByDescending(c => c.Key)
                .Select(c => c.OrderBy(__ => __.TradingGroundName).ToList()).ToList().SelectMany(c => c.Select(__ => __)).ToList();
        }
    }
}
