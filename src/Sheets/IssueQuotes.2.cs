/*
 * Fills an Excel sheet with the quote history of one issue. ProcessIssueQuotes prepares the sheet
 * and writes the issue, period and trading ground captions into A3 to A5 on the caller's thread,
 * then hands the records to a thread pool task. The task sorts the records by date, newest first,
 * and by ground name within a date, then sets per-column formats. It writes each record as one row
 * through the inherited pagination helpers, scaling yield columns by 100 and converting timestamp
 * columns to dates. The title keys, column widths, field list and letter-based format lists all
 * assume the same 41-column order, so a change to one must be mirrored in the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenteVex.Libs;
using static ZenteVex.Libs.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Лист для обработки котировок эмиссий
    /// </summary>
    public sealed class IssueQuotes : Includes.Main
    {
        /// <inheritdoc />
        public IssueQuotes()
        {
            _i18NDictionary = new I18N.Dictionary(GetType().Name);

            AddSheet("GalnerelIssueQuotes", true);
        }

        #region Подготовка интефейса

        /// <inheritdoc />
        protected override void PrepareInterface()
        {
            base.PrepareInterface();

            // These three titles are looked up in translated form because arr holds translated
            // titles and dicComments is keyed by them; if two of these translations were equal,
            // the collection initializer would throw on the duplicate key.
            var marketPricePrimary = _i18NDictionary.GetTranslation("market_price");
            var indicativePricePrimary = _i18NDictionary.GetTranslation("indicative_price");
            var indicativePriceTypePrimary = _i18NDictionary.GetTranslation("indicative_price_type");

            // Translates every title key in sheet order, so a title's position in arr is its
            // zero-based column position.
            var arr = _i18NDictionary.GetTranslation(I18N.ELanguage.Primary, ArraySheetTitlesKeys);

            var dicComments = new Dictionary<string, string>()
            {
                {marketPricePrimary, _i18NDictionary.GetTranslation("comment_marketprice")},
                {indicativePricePrimary, _i18NDictionary.GetTranslation("comment_indicative_price")},
                {indicativePriceTypePrimary, _i18NDictionary.GetTranslation("comment_indicative_price_type")},
            };

            foreach (var key in dicComments.Keys)
            {
                // A title that is not found gives -1 and gets no note. For market_price at
                // position 12, 1 + 12 = 13 gives column M, and row 7 is the title row set by
                // SheetTitleRowIndex.
                int index = arr.IndexOf(key);

                if (index >= 0)
                {
                    ExcelRange = ExcelSheet.Range[GetExcelColumnName(1 + index) + 7];
                    // PrepareInterface runs on every ProcessIssueQuotes call, so a cell that
                    // already has a note is left as it is instead of getting a second note.
                    if (ExcelRange.Comment == null)
                    {
                        ExcelRange.AddComment(dicComments[key]);
                        ExcelRange.Comment.Shape.Width = 190;
                        ExcelRange.Comment.Shape.TextFrame.Characters().Font.Bold = false;
                        ExcelRange.Comment.Shape.TextFrame.Characters().Font.Size = 9;
                        // The market price note gets a box 20 points high and the two indicative
                        // price notes get 110, matching their longer text.
                        ExcelRange.Comment.Shape.Height = key == marketPricePrimary ? 20 : 110;
                    }
                }
            }
        }

        /// <inheritdoc />
        protected override List<float> ListCellsWidth => new List<float>
        {
            10.57f, 22.14f, 13.71f, 20.43f, 20f, 9f, 13.29f, 13.14f, 12.57f,
            13f, 10.14f, 17.14f, 17.14f, 17.14f, 17.14f, 12.57f, 12.57f, 15.57f,
            10f, 13f, 12.14f, 11.57f, 10.57f, 20.57f, 19.29f, 19.71f, 19.29f,
            21f, 12.86f, 12.14f, 17f, 11.86f, 18.14f, 17.14f, 17.57f, 19.29f,
            18.29f, 12.43f, 17.57f, 8.43f, 17.7f
        };

        /// <inheritdoc />
        protected override List<float> ListCellsHeight => new List<float>()
        {
            30, 15, 15, 15, 15, 15, 40
        };

        /// <inheritdoc />
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "trade_date",
            "trading_ground",
            "trading_mode",
            "bid_at_close",
            "ask_at_close",
            "bid_ask_spread",
            "mid_price",
            "open",
            "min",
            "max",
            "last",
            "weighted_average_price",
            "market_price",
            "market_price_2",
            "accepted_quote",
            "close",
            "indicative_price",
            "indicative_price_type",
            "daily_trading_volume",
            "number_of_trades",
            "volume_in_securities",
            "current_coupon_rate",
            "maturity_date",
            "ytm_effective",
            "ytm_bid",
            "ytm_ask",
            "ytm_last",
            "ytm_close",
            "aci",
            "duration",
            "modified_duration",
            "put_call_date",
            "yield_to_put_call_effective",
            "yield_to_put_call_bid",
            "yield_to_put_call_ask",
            "yield_to_put_call_last",
            "yield_to_put_call_close",
            "duration_to_put_call",
            "modified_duration_to_put_call",
            "g_spread",
            "t_spread_benchmark"
        };

        /// <inheritdoc />
        protected override int SheetTitleRowIndex => 7;

        #endregion

        #region Обработка данных котировок для эмисси

        /// <summary>
        /// Обработка данных котировок для эмисси
        /// </summary>
        /// <param name="dicEmissionData">Информация по выпуску</param>
        /// <param name="listOfIssueQuotesItems">Данные котировок</param>
        /// <param name="dateStart">Даты запроса</param>
        /// <param name="dateEnd">Даты запроса</param>
        /// <param name="groundName">Наименование площадки</param>
        public void ProcessIssueQuotes(
            Dictionary<string, string> dicEmissionData,
            List<Dictionary<string, string>> listOfIssueQuotesItems,
            string dateStart,
            string dateEnd,
            string groundName
        )
        {
            // Runs on the caller's thread before the task starts, so the sheet layout and header
            // exist before the captions and rows are written.
            PrepareSheetBeforeLoading();
            PrepareInterface();

            SetContentHeader();

            // Only an exact empty string maps to the all-grounds label; a null name is
            // concatenated as empty text.
            if (groundName == string.Empty)
            {
                groundName = _i18NDictionary.GetTranslation("trading_ground_label_all");
            }

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            // Throws KeyNotFoundException if dicEmissionData has no "document" entry, and this
            // happens before any row work begins.
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("issue") + " " + dicEmissionData["document"];

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("period") + " " + dateStart + " - " + dateEnd;

            ExcelRange = ExcelSheet.Range["A5"];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("trading_ground_label") + " " + groundName;

            // The method returns as soon as the task is queued, and rows appear later. Exceptions
            // from the task go to the debug log and are not rethrown, so the caller does not learn
            // that a load failed.
            Task.Run(() =>
            {
                try
                {
                    ProcessIssueQuotesTask(listOfIssueQuotesItems);
                }
                catch (Exception e)
                {
                    Logger.Instance.Debug("Ошибка при обновлении данных по котировкам для эмисии: " + e);
                }
            });
        }

        /// <summary>
        /// Сортировка котировок эмиссии
        /// </summary>
        /// <param name="listOfIssueQuotesItems">Данные котировок</param>
        /// <returns>Отсортированные данные котировок</returns>
        private List<Dictionary<string, string>> SortIssueQuotesItems(List<Dictionary<string, string>> listOfIssueQuotesItems)
        {
            var l = new List<Item>();

            foreach (var item in listOfIssueQuotesItems)
            {
                // Records without a ground name or a date, or whose timestamp does not parse after
                // conversion, are dropped here and never reach the sheet.
                if (item.ContainsKey("trading_ground_name") && item.ContainsKey("date"))
                {
                    if (DateTime.TryParse(UnixTimeStampToMySqlFormat(item["date"]), out var date))
                    {
                        l.Add( new Item() { Date = date, Name = item["trading_ground_name"], Data = item });
                    }
                }
            }

            // Groups by the full DateTime, orders the groups newest first, then orders by ground
            // name inside each group. This gives the same order as date descending then name
            // ascending. Example: (1 Mar, B), (2 Mar, C), (2 Mar, A), (1 Mar, A) comes out as 2
            // Mar A, 2 Mar C, 1 Mar A, 1 Mar B. The record dictionaries themselves are returned,
            // not copies.
            return l
                .GroupBy(c => c.Date)
                .OrderByDescending(c => c.Key)
                .Select(c => c.ToList())
                .ToList()
                .Select(c => c
                    .OrderBy(__ => __.Name)
                    .ToList()
                )
                .SelectMany(c => c.Select(__ => __.Data))
                .ToList();

        }

        /// <summary>
        /// Класс для сортировки
        /// </summary>
        private class Item
        {
            /// <summary>
            /// Дата
            /// </summary>
            public DateTime Date;

            /// <summary>
            /// Площадка
            /// </summary>
            public string Name;

            /// <summary>
            /// Данные
            /// </summary>
            public Dictionary<string,string> Data;
        }

        /// <summary>
        /// Обработка данных котировок эмиссии в отдельном потоке
        /// </summary>
        /// <param name="listOfIssueQuotesItems">Данные котировок</param>
        private void ProcessIssueQuotesTask(List<Dictionary<string, string>> listOfIssueQuotesItems)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по котировкам для эмисии");

            // Sorting happens inside the task and also filters, so the row count used below is the
            // count of the filtered list.
            listOfIssueQuotesItems = SortIssueQuotesItems(listOfIssueQuotesItems);

            // Порядок столбиков
            var fields = new List<string>()
            {
                "date",
                "trading_ground_name",
                "board_name",
                "buying_quote",
                "selling_quote",
                "bid_ask_spread",
                "mid_price",
                "open_price",
                "min_price",
                "max_price",
                "last_price",
                "avar_price",
                "marketprice",
                "marketprice2",
                "admittedquote",
                "legalcloseprice",
                "indicative_price",
                "indicative_price_type",
                "overturn",
                "agreement_number", "volume", "emission_coupon_rate", "maturity_date", "clearance_profit_effect", "ytm_bid", "ytm_offer", "ytm_last", "ytm_close", "nkd", "dur", "dur_mod", "offer_date", "offer_profit_effect", "yto_bid", "yto_offer", "yto_last", "yto_close", "dur_to", "dur_mod_to", "g_spread", "t_spread_benchmark_document"
            };

            // Изначальное форматирование
            // По размеру контента
            SetFormattingForColumns(ColumnFormattingType.AutoSize, new List<string>()
            {
                "B", "S", "U", "C", "AO"
            });

            // По центру
            SetFormattingForColumns(ColumnFormattingType.Center, new List<string>()
            {
                "A", "R", "AF", "W", "C"
            });

            // Форматирование как даты
            SetFormattingForColumns(ColumnFormattingType.Date, new List<string>()
            {
                "A", "W", "AF"
            });

            // Число
            SetFormattingForColumns(ColumnFormattingType.Numeric, new List<string>()
            {
                "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "S", "T", "U", "V", "X", "Y", "Z", "AA", "AB", "AC", "AD", "AE", "AG", "AH", "AI", "AJ", "AK", "AL", "AM", "AN"
            });

            // Целое число
            SetFormattingForColumns(ColumnFormattingType.IntNumeric, new List<string>()
            {
                "T", "U", "AD"
            });

            // Задаем фиксированное значение для целой и дробной части, если какого-либо значения не хватает, то
            // дробная часть будет дополнена нулями
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, new Dictionary<string, int>()
            {
                {"D",  4},
                {"E",  4},
                {"F",  2},
                {"G",  4},
                {"H",  4},
                {"I",  4},
                {"J",  4},
                {"K",  4},
                {"L",  4},
                {"M",  4},
                {"N",  4},
                {"O",  4},
                {"P",  4},
                {"Q",  4},
                {"S",  2},
                {"X",  2},
                {"Y",  2},
                {"Z",  2},
                {"AA", 2},
                {"AB", 2},
                {"AE", 1},
                {"AG", 2},
                {"AH", 2},
                {"AI", 2},
                {"AJ", 2},
                {"AK", 2},
                {"AL", 2},
                {"AM", 1},
                {"AN", 2},
            });

            // Задаем минимальное значение для целой части
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, new Dictionary<string, int>()
            {
                { "V", 2 },
                { "AC", 2 },
            });

            // Keys are column letters, which, like the letters in the format lists above, are
            // positions in fields: A is date, W maturity_date, AF offer_date, X to AB the ytm
            // fields, AG to AK the yield-to-put/call fields. Inserting a field shifts every later
            // letter. Values in these columns are multiplied by 100, e.g. "0.5" becomes 50.
            var coefList = new Dictionary<string, int>()
            {
                { "X", 100 },
                { "Y", 100 },
                { "Z", 100 },
                { "AA", 100 },
                { "AB", 100 },

                { "AG", 100 },
                { "AH", 100 },
                { "AI", 100 },
                { "AJ", 100 },
                { "AK", 100 },
            };

            // When no records remain after sorting, the pagination steps are skipped and only the
            // prepared header stays on the sheet.
            if (listOfIssueQuotesItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления котировок эмиссии найдены, обрабатываем");

                // Passes the record count, 8 (the row just below title row 7), 1, fields.Count + 1
                // = 42, and 100.
                PaginationInitialize(listOfIssueQuotesItems.Count, 8, 1, fields.Count + 1, 100);

                // Очистка рабочего пространства
                PaginationCleanWorkspace();

                foreach (var quotesItem in listOfIssueQuotesItems)
                {
                    // index is the zero-based column: index 0 is column A and 40 is AO, matching
                    // the letters used in the format lists.
                    var index = 0;
                    foreach (var field in fields)
                    {
                        var columnValue = GetExcelColumnName(index + 1);

                        // Blanks the slot first, so a missing key, an empty value or "0" leaves
                        // the cell empty.
                        PaginationSetValueForColumn(index, "");

                        if (quotesItem.ContainsKey(field))
                        {
                            var value = quotesItem[field];

                            // A null g_spread is replaced by the record's t_spread value before
                            // the checks below.
                            if (field == "g_spread" && value == null)
                            {
                                value = quotesItem["t_spread"];
                            }

                            // Zero is shown as an empty cell, the same as a missing value. index
                            // must still advance before continue, or every later value would land
                            // one column to the left.
                            if (string.IsNullOrEmpty(value) || value == "0")
                            {
                                index++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnValue))
                            {
                                if (coefList.ContainsKey(columnValue))
                                {
                                    // A value that does not convert becomes 0 and is still
                                    // written, unlike an incoming "0", which was blanked above.
                                    value = (TryConvertToDouble(value, out var val) ? val * coefList[columnValue] : 0).ToString();
                                }

                                value = ToDoubleString(value);
                            }

                            // Date columns A, W and AF hold Unix timestamps and are converted to
                            // date text here.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnValue))
                            {
                                value = UnixTimeStampToMySqlFormat(value);
                            }

                            PaginationSetValueForColumn(index, value);
                        }

                        index++;
                    }

                    // Each row gets style 0; styles and formats are applied once, after all rows
                    // are written.
                    PaginationAddStyleForRow(0);
                    PaginationNextItem(false);
                }

                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            // Runs whether or not there were any rows.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по котировкам для эмисии");
        }

        #endregion

    }
}
