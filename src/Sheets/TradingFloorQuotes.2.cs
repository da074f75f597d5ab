/*
 * Fills an Excel sheet with exchange quotes for one trading floor and date, 44 columns per row.
 * PrepareInterface adds the base header plus pop-up notes on three title cells.
 * ProcessTradingFloorQuotes prepares the sheet on the calling thread, then a thread-pool task
 * writes the floor and date, registers per-column formats keyed by column letter, and pushes each
 * input dictionary through the pagination calls. Values are looked up by the keys in columnsOrder,
 * and the letter derived from each key's position decides which conversions apply. That list,
 * ArraySheetTitlesKeys, ListCellsWidth and the letter lists must therefore stay aligned.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using Thread1C;

#endregion

namespace ZenteVex.Sheets
{
    public sealed class TradingFloorQuotes : Includes.Main
    {
        public TradingFloorQuotes()
        {
            _i18NDictionary = new Dictionary(GetType().Name);
            AddSheet("GalnerelTFQuotes");
        }

        protected override void PrepareInterface()
        {
            base.PrepareInterface();
            var marketPrice = _i18NDictionary.GetTranslation("market_price", ELanguage.Russian);
            var indicativePrice = _i18NDictionary.GetTranslation("indicative_price", ELanguage.Russian);
            var indicativePriceType = _i18NDictionary.GetTranslation("indicative_price_type", ELanguage.Russian);

            // Translated titles in sheet order. The position of a note's translated title in this
            // list gives the note's column.
            var sheetTitles = _i18NDictionary.GetTranslation(ELanguage.Russian, ArraySheetTitlesKeys);
            // Keys are translated titles, so two of them translating to the same text would make
            // this initializer throw on the duplicate key.
            var comments = new Dictionary<string, string>
            {
                {marketPrice, _i18NDictionary.GetTranslation("comment_marketprice", ELanguage.Russian)},
                {indicativePrice, _i18NDictionary.GetTranslation("comment_indicative_price", ELanguage.Russian)},
                {indicativePriceType, _i18NDictionary.GetTranslation("comment_indicative_price_type", ELanguage.Russian)}
            };

            foreach (var commentKey in comments.Keys)
            {
                var columnIndex = sheetTitles.IndexOf(commentKey);
                if (columnIndex < 0)
                {
                    continue;
                }

                // Index 0 maps to column number 1, and row 6 is the title row from
                // SheetTitleRowIndex. For example, indicative_price is 20th in
                // ArraySheetTitlesKeys (index 19), so its note goes on column 20, row 6.
                ExcelRange = ExcelSheet.Range[GetExcelColumnName(1 + columnIndex) + 6];
                // A cell that already has a note is left alone, so calling PrepareInterface again
                // does not add a second one.
                if (ExcelRange.Comment != null)
                {
                    continue;
                }

                ExcelRange.AddComment(comments[commentKey]);
                ExcelRange.Comment.Shape.Width = 190;
                ExcelRange.Comment.Shape.TextFrame.Characters().Font.Bold = false;
                ExcelRange.Comment.Shape.TextFrame.Characters().Font.Size = 9;
                // The market price note gets a box 20 high; the other two get 110.
                ExcelRange.Comment.Shape.Height = commentKey == marketPrice ? 20 : 110;
            }
        }

        /// <summary>
        /// 44 widths, matching the 44 title keys and the 44 entries of columnsOrder, columns A
        /// through AR.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>
        {
            26.71f, 17f, 16.57f, 13f, 9.71f, 8.43f, 19.43f, 20.29f, 9.71f, 8.43f, 8.43f, 12.14f, 12.57f, 10f, 17f,
            9.29f, 15.86f, 13.43f, 8.43f, 13f, 16.43f, 11.71f, 10.57f, 12.57f, 12.14f, 9.57f, 21.29f, 20.71f, 20.57f,
            21.14f, 22.29f, 8.43f, 8.43f, 17.29f, 11.43f, 18.71f, 16.43f, 17.29f, 18.43f, 18.86f, 8.43f, 17.29f,
            8.43f, 11.43f
        };

        protected override List<float> ListCellsHeight => new List<float>
        { 30f, 15f, 15f, 15f, 15f, 40f };

        protected override string[] ArraySheetTitlesKeys =>
            new[]
            {
                "security", "isin", "state_registration_number", "currency", "trade_date", "trading_mode", "bid_at_close",
                "ask_at_close", "bid_ask_spread", "mid_price", "open", "min", "max", "last", "weighted_average_price", "market_price", "market_price_2", "accepted_quote",
                "close", "indicative_price", "indicative_price_type", "daily_trading_volume", "number_of_trades",
                "volume_in_securities", "current_coupon_rate", "maturity_date", "ytm_effective", "ytm_bid", "ytm_ask", 
                "ytm_last", "ytm_close", "aci", "duration", "modified_duration", "put_call_date", "yield_to_put_call_effective", "yield_to_put_call_bid", 
                "yield_to_put_call_ask", "yield_to_put_call_last", "yield_to_put_call_close", "duration_to_put_call", "modified_duration_to_put_call",
                "g_spread", "t_spread_benchmark"
            };

        protected override int SheetTitleRowIndex => 6;

        /// <summary>
        /// Sheet preparation runs synchronously; the task is not awaited, so this returns before
        /// any quote row is written.
        /// </summary>
        public void ProcessTradingFloorQuotes(List<Dictionary<string, string>> listOfTFQuotesItems, string groundName, string date)
        {
            PrepareSheetBeforeLoading();
            PrepareInterface();
            SetContentHeader();

            Task.Run(() => { ProcessTradingFloorQuotesTask(listOfTFQuotesItems, groundName, date); });
        }

        private void ProcessTradingFloorQuotesTask(List<Dictionary<string, string>> listOfTFQuotesItems, string groundName, string date)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по котировкам по бирже");

            // The floor name and date are written exactly as passed, after their translated
            // labels, in A3 and A4.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("trading_ground", ELanguage.Russian) + " " + groundName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("date", ELanguage.Russian) + " " + date;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Position, not name, picks the column: "date" at index 4 is E, "maturity_date" at
            // index 25 is Z, and "offer_date" at index 34 is AI. That is why those three letters
            // get Date formatting below.
            var columnsOrder = new List<string>
            {
                "document", "isin_code", "state_reg_number", "currency_name", "date", "board_name", "buying_quote",
                "selling_quote", "bid_ask_spread", "mid_price", "open_price", "min_price", "max_price", "last_price", "avar_price", "marketprice", "marketprice2", "admittedquote",
                "legalcloseprice", "indicative_price", "indicative_price_type", "overturn", "agreement_number", "volume",
                "emission_coupon_rate", "maturity_date", "clearance_profit_effect", "ytm_bid", "ytm_offer", "ytm_last",
                "ytm_close", "nkd", "dur", "dur_mod", "offer_date", "offer_profit_effect", "yto_bid", "yto_offer",
                "yto_last", "yto_close", "dur_to", "dur_mod_to", "g_spread", "t_spread_benchmark_document"
            };


            SetFormattingForColumns(ColumnFormattingType.AutoSize, new List<string> { "A", "F", "V", "AR" });
            SetFormattingForColumns(ColumnFormattingType.Center, new List<string> { "B", "C", "D", "E", "T", "Z", "AI", "U", "F" });
            SetFormattingForColumns(ColumnFormattingType.Date, new List<string> { "E", "Z", "AI" });
            SetFormattingForColumns(ColumnFormattingType.Numeric,
                new List<string>
                {
                    "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "V", "W", "X", "Y",
                    "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AJ", "AK", "AL", "AM", "AN", "AO", "AP", "AQ"
                });
            // W, X and AG hold agreement_number, volume and dur. They are also in the Numeric
            // list.
            SetFormattingForColumns(ColumnFormattingType.IntNumeric, new List<string> { "W", "X", "AG" });
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength,
                new Dictionary<string, int> { { "G", 4 }, { "H", 4 }, { "I", 2 }, { "J", 4 },
                    { "K", 4 }, { "L", 4 }, { "M", 4 }, { "N", 4 }, { "O", 4 }, { "P", 4 }, { "Q", 4 }, { "R", 4 }, { "S", 4 }, { "T", 4 },
                    { "V", 2 }, { "AA", 2 }, { "AB", 2 }, { "AC", 2 }, { "AD", 2}, { "AE", 2 } , { "AH", 1 } , { "AJ", 2 } ,
                    { "AK", 2 }, { "AL", 2 }, { "AM", 2}, { "AN", 2 }, { "AO", 2}, { "AP", 1}, { "AQ", 2}  });

            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength,
                new Dictionary<string, int> { { "Y", 2 }, { "AF", 2 } }); 

            // AA–AE hold clearance_profit_effect and the ytm_* values; AJ–AN hold
            // offer_profit_effect and the yto_* values. Their parsed number is multiplied by 100
            // before formatting, e.g. 0.5 becomes 50.
            var columnsMultipliers = new Dictionary<string, int>
            {
                { "AA", 100 },
                { "AB", 100 },
                { "AC", 100 },
                { "AD", 100 },
                { "AE", 100 },
                { "AJ", 100 },
                { "AK", 100 },
                { "AL", 100 },
                { "AM", 100 },
                { "AN", 100 }
            };

            // With an empty list no rows are written, but PrepareSheetAfterLoading still runs.
            if (listOfTFQuotesItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления котировок по бирже найдены, обрабатываем");

                PaginationInitialize(listOfTFQuotesItems.Count, 7, 1, columnsOrder.Count + 1, 100);
                PaginationCleanWorkspace();

                foreach (var item in listOfTFQuotesItems)
                {
                    var columnIndex = 0;
                    foreach (var key in columnsOrder)
                    {
                        // Formats were registered by letter, so the letter computed from
                        // columnIndex is what links a value to its conversions.
                        var columnExcelName = GetExcelColumnName(columnIndex + 1);
                        PaginationSetValueForColumn(columnIndex, "");
                        // Keys absent from the item keep the blank written just above.
                        if (item.ContainsKey(key))
                        {
                            var value = item[key];
                            // A null g_spread falls back to the item's t_spread, read with the
                            // indexer, so that key has to be present in the item.
                            if (key == "g_spread" && value == null)
                            {
                                value = item["t_spread"];
                            }
                            // Null, empty and literal "0" values stay blank. The index is advanced
                            // before continue; otherwise every later value would shift one column
                            // left.
                            if (string.IsNullOrEmpty(value) || value == "0")
                            {
                                columnIndex++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnExcelName))
                            {
                                // A value that does not parse becomes "0" here rather than being
                                // skipped, since the "0" check above has already passed.
                                if (columnsMultipliers.ContainsKey(columnExcelName))
                                {
                                    value = Utils.TryConvertToDouble(value, out var d) ? (d * columnsMultipliers[columnExcelName]).ToString() : "0";
                                }

                                value = Utils.ToDoubleString(value);
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnExcelName))
                            {
                                // Date columns E, Z and AI are converted from a Unix timestamp by
                                // UnixTimeStampToMySqlFormat.
                                value = Utils.UnixTimeStampToMySqlFormat(value);
                            }

                            PaginationSetValueForColumn(columnIndex, value);
                        }

                        columnIndex++;
                    }

                    PaginationAddStyleForRow(0);

                    PaginationNextItem();
                }

                // Styles and formatting are applied once, after all rows have been recorded.
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по котировкам по бирже");
        }

    }
}
