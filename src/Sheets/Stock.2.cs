/*
 * Fills an Excel stock sheet from string dictionaries with three parts: a general information
 * grid, a chart and table for each trading venue, and a dividends table. ProcessStock prepares the
 * sheet and header on the calling thread and saves that thread's dispatcher. It then hands the
 * remaining work to a pool task, so it returns before the sheet is filled. The task clears
 * everything from row 6 down, deletes old charts and fills the three blocks in a fixed order; each
 * block after the first finds its start row from GetLastRow, so that order decides the layout.
 * Chart series are added through the saved dispatcher, and at the end every series formula is
 * rewritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Each writer method in this class assigns ExcelRange before using it, so none of them depends
    /// on where a previous method left that shared cursor.
    /// </summary>
    public sealed class Stock : Includes.Main
    {
        /**
         * Ид-шник акции в базе Galnerel
         */
        private int _stockId;
        
        /// <summary>
        /// Dispatcher of the thread that called ProcessStock. It is read before the work moves to a
        /// pool thread, and CreateChart uses it to add chart series on that original thread.
        /// </summary>
        private Dispatcher _myDispatcher;

        /// <summary>
        /// The dictionary is keyed by the runtime class name, and it must exist before any Fill
        /// method asks it for labels.
        /// </summary>
        public Stock()
        {
            // инициализируем словарь
            _i18NDictionary = new Dictionary(GetType().Name);

            AddSheet("GalnerelStockPage");
        }
        
        /// <summary>
        /// One width per column from A to P, sixteen in all. This is the same A–P span that
        /// ProcessStockTask clears. Each read of the property builds a new list.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>
        {
            40, // A
            25, // B
            7, // C
            20, // D
            20, // E
            18, // F
            10, // G
            10, // H
            10, // I
            14, // J
            10, // K
            10, // L
            10, // M
            10, // N
            10, // O
            10, // P
        };
        
        
        /**
         * Высота ячеек
         * 
         * @var List<float>
         */
        protected override List<float> ListCellsHeight => new List<float>
        {
            30, // Header
            15, // Empty
            20, // Header
            15, // Empty
            20, // Header
        };
        
        /// <summary>
        /// D1 is handed to the base class as the contact block of the header, and E1 on the next
        /// line as the mail block.
        /// </summary>
        protected override Range HeaderContactBlock => ExcelSheet.Range["D1"];
        
        protected override Range HeaderMailBlock => ExcelSheet.Range["E1"];
        
        
        /// <summary>
        /// The sheet preparation and header run synchronously. The filling then runs on a pool task
        /// that is not awaited, so the caller gets control back at once and learns of failures only
        /// through the log.
        /// </summary>
        public void ProcessStock(
            Dictionary<string, string> dicStockData, 
            List<StockTradingGroundInfo> tradingGroundsInfo,
            List<Dictionary<string, string>> dividendsInfo
        )
        {
            // Both calls run before the task starts, so the header is in place even if the
            // background work later fails.
            PrepareSheetBeforeLoading();
            SetContentHeader();
            
            // получаем диспатчер на ГУИ
            _myDispatcher = Dispatcher.CurrentDispatcher;
            
            // Dispatcher.CurrentDispatcher must be read above, outside the lambda. Read on a pool
            // thread, it would return a dispatcher for that pool thread instead of the calling
            // one.
            Task.Run(() =>
            {
                try
                {
                    ProcessStockTask(dicStockData, tradingGroundsInfo, dividendsInfo);
                }
                catch (Exception e)
                {
                    // On any exception the error is logged as a warning and
                    // PrepareSheetAfterLoading still runs, even though filling stopped part way.
                    // UpdateAllCharts is not called on this path.
                    Logger.Instance.Warning("Ошибка при обновлении данных по акции: " + e);
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Runs on the pool thread. Old content and charts go first, then the information, trading
        /// and dividends blocks, each appending below the last used row. Chart formulas are
        /// refreshed only after PrepareSheetAfterLoading.
        /// </summary>
        private void ProcessStockTask(
            Dictionary<string, string> dicStockData, 
            List<StockTradingGroundInfo> tradingGroundsInfo,
            List<Dictionary<string, string>> dividendsInfo
        )
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по акции");
            
            // Чистим все данные на листе со строки 6
            CleanRange(ExcelSheet.Range["A6", "P" + (GetLastRow() + 1)]);
            // Charts are floating objects, not cell contents, so the range clean above does not
            // remove them.
            DeleteAllCharts();
            
            FillStockInformation(dicStockData);
            FillTradingInformation(tradingGroundsInfo);
            FillDividendsInformation(dividendsInfo);
            
            PrepareSheetAfterLoading();
            UpdateAllCharts();
            
            Logger.Instance.Debug("Поток закончил обновление данных по акции");
        }

        /// <summary>
        /// Writes the stock name in row 3 and the value cells of the grid from row 6. The labels
        /// beside these values come from FillTranslationsForStockInformationBlock, which is called
        /// here before any value is written.
        /// </summary>
        private void FillStockInformation(Dictionary<string, string> stockData)
        {
            Logger.Instance.Debug("Заполняем основные данные по акции");
            
            // Without a parsable id this whole block is skipped, including labels and name. The
            // trading and dividends blocks still run afterwards.
            if (!stockData.ContainsKey("id") || !int.TryParse(stockData["id"], out _stockId))
            {
                Logger.Instance.Warning("Не удалось взять Id у акции, что оооочеень странно");
                return;
            }
            
            // A missing name becomes an empty string, so B3 is overwritten with nothing rather
            // than keeping an older value.
            string stockName = stockData.ContainsKey("stock_name") ? stockData["stock_name"].ToString() : string.Empty;

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("stock", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            
            ExcelRange = ExcelSheet.Range["B3"];
            ExcelRange.Value2 = stockName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            
            FillTranslationsForStockInformationBlock();
            
            // Column B takes five fields and column E four, matching the five left labels in A and
            // four right labels in D. The order of each list is the row order from row 6. Example:
            // isin is third in B, so it lands in B8.
            var informationColumns = new Dictionary<string, List<string>>
            {
                {
                    "B",
                    new List<string> { "emitents_name", "stocks_kinds_name", "isin", "state_reg_number", "sedol" }
                },

                {
                    "E",
                    new List<string> { "nominal_price", "currency_name", "announced_volume", "cusip" }
                }
            };

            // The first matching branch below wins. Traced: nominal_price hits the minimum-length
            // lookup and gets ToMinimumNumeric(2). announced_volume misses both dictionaries and
            // is in intFields, so it gets ToIntNumeric.
            List<string> numericFields = new List<string> {"nominal_price", "announced_volume"};
            Dictionary<string, int> numericFieldsDividers = new Dictionary<string, int>();
            Dictionary<string, int> numericFieldsMinimumNumericLength = new Dictionary<string, int>
            {
                {"nominal_price", 2}
            };
            List<string> intFields = new List<string> {"announced_volume"};

            List<string> centerColumns = new List<string> {"C", "G"};

            // rowNumber restarts at 6 for each column, so B and E both begin on row 6, beside
            // their first labels.
            foreach (var fieldsInColumn in informationColumns)
            {
                int rowNumber = 6;
                string val = string.Empty;
                string columnChar = fieldsInColumn.Key;

                foreach (string field in fieldsInColumn.Value)
                {
                    val = string.Empty;

                    ExcelRange = ExcelSheet.Range[columnChar + rowNumber];
                    // Each cell first gets the ToAnyString format. Only numeric fields replace it
                    // further down; all other fields keep it.
                    ExcelRange.NumberFormat = CellFormat.ToAnyString();
                    
                    if (stockData.TryGetValue(field, out var fieldValue) && !string.IsNullOrEmpty(fieldValue))
                    {
                        val = fieldValue;
                    }

                    // A missing or empty value only advances the row, so the next field still
                    // lands beside its own label.
                    if (string.IsNullOrEmpty(val))
                    {
                        rowNumber++;
                        continue;
                    }

                    if (numericFields.Contains(field))
                    {
                        string formatNumeric = string.Empty;
                        if (numericFieldsDividers.ContainsKey(field))
                        {
                            formatNumeric = CellFormat.ToFixedNumeric(numericFieldsDividers[field]);
                        }
                        else if (numericFieldsMinimumNumericLength.ContainsKey(field))
                        {
                            formatNumeric = CellFormat.ToMinimumNumeric(numericFieldsMinimumNumericLength[field]);
                        }
                        else if (intFields.Contains(field))
                        {
                            formatNumeric = CellFormat.ToIntNumeric();
                        }
                        else
                        {
                            // A numeric field found in none of the lookups would fall through to
                            // ToMinimumNumeric with no argument.
                            formatNumeric = CellFormat.ToMinimumNumeric();
                        }
                        ExcelRange.NumberFormat = formatNumeric;
                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        
                        val = Utils.ToDoubleString(val);
                    }

                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    ExcelRange.Value2 = val;
                    rowNumber++;
                }
            }

            // C and G are fitted to their content only after both grid columns have been written.
            foreach (string column in centerColumns)
            {
                ExcelSheet.Columns[column].AutoFit();
            }
            
            Logger.Instance.Debug("Заполнили основные данные по акции");
        }

        /// <summary>
        /// For each venue with data, writes a chart, then a venue header, a caption row and the
        /// data table. Venues without rows only produce a debug message. Column letters follow each
        /// key's position in fields, so A is the venue name and N the 365-day change.
        /// </summary>
        private void FillTradingInformation(List<StockTradingGroundInfo> tradingGroundsInfo)
        {
            Logger.Instance.Debug("Заполняем данные по торгам акции");

            var fields = new List<string>
            {
                "trading_ground_name",
                "currency_name",
                "ticker",
                "date",
                "capitalization",
                "open_price",
                "max_price",
                "min_price",
                "last_price",
                "avar_price",
                "overturn",
                "change_1_day",
                "change_30_day",
                "change_365_day"
            };

            // These lists name fields, not columns. They are turned into letters below by position
            // in fields, so every name used here must also appear in fields.
            var autoFitColumns = new List<string>
            {
                "trading_ground_name",
                "capitalization",
                "overturn"
            };
            
            var centerColumns = new List<string>
            {
                "currency_name",
                "ticker",
                "date"
            };
            
            var numericColumns = new List<string>
            {
                "capitalization",
                "open_price",
                "max_price",
                "min_price",
                "last_price",
                "avar_price",
                "overturn",
                "change_1_day",
                "change_30_day",
                "change_365_day"
            };
            
            var dateColumns = new List<string>
            {
                "date"
            };
            
            var numericFieldsFixedLength = new Dictionary<string, int>
            {
                {"capitalization", 2},
                {"open_price", 2},
                {"max_price", 2},
                {"min_price", 2},
                {"last_price", 2},
                {"avar_price", 2},
                {"overturn", 2},
                {"change_1_day", 2},
                {"change_30_day", 2},
                {"change_365_day", 2}
            };
            
            // Change fields are multiplied by the value given here before writing. Example: a
            // change_30_day of "0.125" becomes 12.5.
            var percentFields = new Dictionary<string, int>
            {
                {"change_1_day", 100},
                {"change_30_day", 100},
                {"change_365_day", 100},
            };

            // GetExcelColumnName takes a 1-based column number, hence the +1. Example:
            // capitalization is at index 4 in fields, giving column 5, which is E.
            List<string> autoFitColumnsChar = autoFitColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> centerColumnsChar = centerColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> numericColumnsChar = numericColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> dateColumnsChar = dateColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();

            Dictionary<string, int> numericColumnsChar2Length = numericFieldsFixedLength.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

            // These registrations are what IsExistsFormattingInColumn checks inside the row loop.
            SetFormattingForColumns(ColumnFormattingType.AutoSize, autoFitColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Center, centerColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Numeric, numericColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Date, dateColumnsChar);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, numericColumnsChar2Length);
            
            // получили инфу по торгам, проходим по ней и заполняем таблицу
            foreach (StockTradingGroundInfo stockTradingGroundInfo in tradingGroundsInfo)
            {
                // если торгов не было - пишем об этом и идем дальше
                if (stockTradingGroundInfo.Data.Count == 0)
                {
                    Logger.Instance.Debug("Данных по торгам акции \"" + stockTradingGroundInfo.TradingGroundName + "\" нету");
                    continue;
                }
                
                Logger.Instance.Debug("Данные по торгам акции \"" + stockTradingGroundInfo.TradingGroundName + "\" найдены, обрабатываем");

                // Layout per venue, counted from the last used row: two gap rows, the chart over
                // 16 rows, the venue header at +18, captions on the next row and data from +20.
                // Example: a last row of 10 gives the chart on 13–28, header 31, captions 32, data
                // from 33.
                int startChartRow = GetLastRow() + 3;
                int titleRow = startChartRow + 18;
                int startFieldsRow = titleRow + 2;
                // One past the last data row, which is why the chart is given endFieldsRow - 1.
                // Example: 5 rows starting at 33 end at row 37.
                int endFieldsRow = startFieldsRow + stockTradingGroundInfo.Data.Count; 

                // Turns true on the first row whose last_price is present, non-empty and not "0",
                // and is never re-checked after that. It chooses which column feeds the chart.
                bool isPriceInIsset = false;
                
                FillTranslationsForTradingInformationBlock(titleRow, stockTradingGroundInfo.TradingGroundName);
                
                // Pagination is set up afresh for each venue with its own row count and starting
                // row, so every venue table is written separately.
                PaginationInitialize(stockTradingGroundInfo.Data.Count, startFieldsRow, 1, fields.Count + 1, 100);
                PaginationCleanWorkspace();
                PaginationInitStyleForRow();
                
                foreach (Dictionary<string,string> rowData in stockTradingGroundInfo.Data)
                {
                    int iteratorField = 0;
                    
                    if (!isPriceInIsset)
                    {
                        isPriceInIsset = rowData.ContainsKey("last_price")
                                         && !string.IsNullOrEmpty(rowData["last_price"]) 
                                         && rowData["last_price"] != "0";
                    }
                    
                    foreach (var field in fields)
                    {
                        string columnChar = GetExcelColumnName(iteratorField + 1);
                        
                        // The one-argument call is made for every column before the value check.
                        // The two-argument call further down runs only when a value is actually
                        // written.
                        if (field != string.Empty)
                        {
                            PaginationSetValueForColumn(iteratorField);
                        }

                        if (rowData.ContainsKey(field))
                        {
                            string val = rowData[field];

                            // Empty and "0" values are not written. The counter still advances, so
                            // later fields stay in their own columns.
                            if (val == string.Empty || val == "0" || val == null)
                            {
                                iteratorField++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnChar))
                            {
                                if (percentFields.ContainsKey(field))
                                {
                                    val = Utils.TryConvertToDouble(val, out double valDouble) ? (valDouble * percentFields[field]).ToString() : "0";
                                }
                                
                                val = Utils.ToDoubleString(val);
                            }
                            
                            // Values in date-formatted columns go through
                            // Utils.UnixTimeStampToMySqlFormat before writing.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnChar))
                            {
                                val = Utils.UnixTimeStampToMySqlFormat(val);
                            }
                            
                            PaginationSetValueForColumn(iteratorField, val);
                        }

                        iteratorField++;
                    }
                    
                    // Here styles and formatting are applied after every row, whereas the
                    // dividends table applies them once after all rows.
                    PaginationAddStyleForRow();
                    PaginationNextItem();
                    PaginationApplyStyles();
                    PaginationApplyFormatting();
                }

                // The X values come from column D (date). The Y values come from I (last_price)
                // when any last price was seen, otherwise from J (avar_price), over this venue's
                // data rows only.
                CreateChart(
                    stockTradingGroundInfo,
                    startChartRow,
                    startFieldsRow, 
                    endFieldsRow - 1, 
                    isPriceInIsset ? "I" : "J"
                );
            }
            
            Logger.Instance.Debug("Заполнили данные по торгам акции");
        }
        
        /// <summary>
        /// Adds the dividends header and table below everything written so far. With null or empty
        /// input nothing is written, not even the header.
        /// </summary>
        private void FillDividendsInformation(List<Dictionary<string, string>> listData)
        {
            Logger.Instance.Debug("Заполняем данные по дивидендам акции");

            if (listData == null || listData.Count == 0)
            {
                Logger.Instance.Debug("Данных по дивидендам акции нету");
                return;
            }
            
            FillTranslationsForDividendsInformationBlock();
            
            var fields = new List<string>
            {
                "year",
                "summ",
                "currency_name",
                "date_of_close_list",
                "date_of_close_list_dividends",
                "dividends_periods_name"
            };
            
            var autoFitColumns = new List<string>();
            
            var centerColumns = new List<string>
            {
                "year",
                "currency_name",
                "date_of_close_list",
                "date_of_close_list_dividends",
                "dividends_periods_name"
            };
            
            var numericColumns = new List<string>
            {
                "summ"
            };
            
            var dateColumns = new List<string>
            {
                "date_of_close_list",
                "date_of_close_list_dividends"
            };
            
            // summ sits at index 1 in fields, so column B gets the minimum-numeric format with 2.
            var dataListFormatFields = new Dictionary<string, int>()
            {
                {"summ", 2},
            };

            List<string> autoFitColumnsChar = autoFitColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> centerColumnsChar = centerColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> numericColumnsChar = numericColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            List<string> dateColumnsChar = dateColumns.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();

            Dictionary<string, int> numericColumnsChar2Length = dataListFormatFields.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

            SetFormattingForColumns(ColumnFormattingType.AutoSize, autoFitColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Center, centerColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Numeric, numericColumnsChar);
            SetFormattingForColumns(ColumnFormattingType.Date, dateColumnsChar);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, numericColumnsChar2Length);
            
            if (listData.Count > 0)
            {
                Logger.Instance.Debug("Данные по дивидендам акции найдены, обрабатываем");
                
                // GetLastRow is evaluated after the header rows were written, so the table starts
                // below them.
                PaginationInitialize(listData.Count, GetLastRow() + 1, 1, fields.Count + 1, 100);
                PaginationCleanWorkspace();
                
                foreach (Dictionary<string,string> rowData in listData)
                {
                    int iteratorField = 0;

                    foreach (var field in fields)
                    {
                        string columnChar = GetExcelColumnName(iteratorField + 1);
                        
                        if (field != string.Empty)
                        {
                            PaginationSetValueForColumn(iteratorField);
                        }

                        if (rowData.ContainsKey(field))
                        {
                            string val = rowData[field];

                            // As in the trading table, empty and "0" values are skipped while the
                            // column counter still advances.
                            if (val == string.Empty || val == "0" || val == null)
                            {
                                iteratorField++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnChar))
                            {
                                val = Utils.ToDoubleString(val);
                            }
                            
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnChar))
                            {
                                val = Utils.UnixTimeStampToMySqlFormat(val);
                            }
                            
                            PaginationSetValueForColumn(iteratorField, val);
                        }

                        iteratorField++;
                    }
                    
                    PaginationAddStyleForRow();
                    PaginationNextItem();
                }
                
                // Styles and formatting are applied once for the whole table, after every row has
                // been queued.
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }
            
            Logger.Instance.Debug("Заполнили данные по дивидендам акции");
        }
        
        /// <summary>
        /// Writes the section title in A5 and the labels from row 6: left labels in A, right labels
        /// in D. The value cells in B and E are styled but left empty for FillStockInformation to
        /// fill.
        /// </summary>
        private void FillTranslationsForStockInformationBlock()
        {
            ExcelRange = ExcelSheet.Range["A5"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("stock_information", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            var informationColumns = new Dictionary<string, List<string>>
            {
                {
                    "left",
                    new List<string>
                    {
                        _i18NDictionary.GetTranslation("emitent", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("type", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("isin", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("state_registration_number", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("sedol", ELanguage.Russian),
                    }
                },

                {
                    "right",
                    new List<string>
                    {
                        _i18NDictionary.GetTranslation("nominal", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("currency", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("quantity", ELanguage.Russian),
                        _i18NDictionary.GetTranslation("cusip", ELanguage.Russian),
                    }
                }
            };
            
            foreach (var availableColumn in informationColumns)
            {
                int styleCounter = 0;
                int rowNumber = 6;
                
                // Each side is handled separately, so the style alternation and the row counter
                // restart at row 6 for the right side.
                string columnInBlockKey = availableColumn.Key;
                string columnTitleCoord = "A";
                string columnValueCoord = "B";
                string columnValueMergeCoord = string.Empty;
                
                // если нужно в правом стобце писать
                if (columnInBlockKey == "right")
                {
                    columnTitleCoord = "D";
                    columnValueCoord = "E";
                    columnValueMergeCoord = string.Empty;
                }
                
                foreach (var title in availableColumn.Value)
                {
                    Style style = CellStyleHelper.GetTypeTwoStyle();
                    
                    if (styleCounter == 0)
                    {
                        style = CellStyleHelper.GetTypeOneStyle();
                    }
                        
                    // заголовок колонки
                    ExcelRange = ExcelSheet.Range[columnTitleCoord + rowNumber];
                    ExcelRange.Style = style;
                    ExcelRange.Value2 = title;
                    
                    // значение колонки
                    ExcelRange = ExcelSheet.Range[columnValueCoord + rowNumber];
                    if (columnValueMergeCoord != string.Empty)
                    {
                        // объединяем ячейки в строке до конца
                        ExcelRange = ExcelSheet.Range[columnValueCoord + rowNumber, columnValueMergeCoord + rowNumber];
                        ExcelRange.Merge();
                    }
                    ExcelRange.Style = style;

                    // Toggles between 0 and 1, so rows alternate: row 6 gets type one, row 7 type
                    // two, row 8 type one again.
                    styleCounter = styleCounter > 0 ? 0 : 1;
                        
                    rowNumber++;
                }
            }
        }
        
        /// <summary>
        /// Writes the venue name in column A of the given row at height 28, and the fourteen
        /// captions A to N on the next row at height 19. These letters must match the field
        /// positions in FillTradingInformation.
        /// </summary>
        private void FillTranslationsForTradingInformationBlock(int row, string name)
        {
            int lastRow = row;
            ExcelSheet.Rows[lastRow].RowHeight = 28;
            
            ExcelRange = ExcelSheet.Range["A" + lastRow];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = name;
            
            lastRow++;
            ExcelSheet.Rows[lastRow].RowHeight = 19;
            int firstRow = lastRow;

            var titles = new Dictionary<string, string>
            {
                {"A", _i18NDictionary.GetTranslation("trading_floor", ELanguage.Russian)},
                {"B", _i18NDictionary.GetTranslation("currency", ELanguage.Russian)},
                {"C", _i18NDictionary.GetTranslation("ticker", ELanguage.Russian)},
                {"D", _i18NDictionary.GetTranslation("date", ELanguage.Russian)},
                {"E", _i18NDictionary.GetTranslation("market_cap", ELanguage.Russian)},
                {"F", _i18NDictionary.GetTranslation("open", ELanguage.Russian)},
                {"G", _i18NDictionary.GetTranslation("max", ELanguage.Russian)},
                {"H", _i18NDictionary.GetTranslation("min", ELanguage.Russian)},
                {"I", _i18NDictionary.GetTranslation("close", ELanguage.Russian)},
                {"J", _i18NDictionary.GetTranslation("average", ELanguage.Russian)},
                {"K", _i18NDictionary.GetTranslation("volume", ELanguage.Russian)},
                {"L", _i18NDictionary.GetTranslation("percent_per_day", ELanguage.Russian)},
                {"M", _i18NDictionary.GetTranslation("percent_per_month", ELanguage.Russian)},
                {"N", _i18NDictionary.GetTranslation("percent_per_year", ELanguage.Russian)}
            };

            var mergedTitiles = new Dictionary<string, string>
            {
            };
            
            // Every caption gets the type three style with text wrapping switched on.
            foreach (var title in titles)
            {
                ExcelRange = ExcelSheet.Range[title.Key + lastRow];

                if (mergedTitiles.ContainsKey(title.Key))
                {
                    ExcelRange = ExcelSheet.Range[title.Key + lastRow, mergedTitiles[title.Key] + lastRow];
                    ExcelRange.Merge();
                }
                    
                ExcelRange.Value2 = title.Value;
                ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                ExcelRange.WrapText = true;
            }
        }
        
        /// <summary>
        /// Places the dividends title three rows below the last used row at height 60, and the six
        /// captions A to F on the next row at height 55. These rows are written before
        /// FillDividendsInformation computes where its table starts.
        /// </summary>
        private void FillTranslationsForDividendsInformationBlock()
        {
            int lastRow = GetLastRow() + 3;
            ExcelSheet.Rows[lastRow].RowHeight = 60;
            
            ExcelRange = ExcelSheet.Range["A" + lastRow];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("dividends", ELanguage.Russian);
            
            lastRow++;
            ExcelSheet.Rows[lastRow].RowHeight = 55;
            int firstRow = lastRow;

            var titles = new Dictionary<string, string>
            {
                {"A", _i18NDictionary.GetTranslation("year", ELanguage.Russian)},
                {"B", _i18NDictionary.GetTranslation("payment", ELanguage.Russian)},
                {"C", _i18NDictionary.GetTranslation("currency", ELanguage.Russian)},
                {"D", _i18NDictionary.GetTranslation("closure_of_registers_agm", ELanguage.Russian)},
                {"E", _i18NDictionary.GetTranslation("closure_of_registers_dividend", ELanguage.Russian)},
                {"F", _i18NDictionary.GetTranslation("period", ELanguage.Russian)},
            };

            var mergedTitiles = new Dictionary<string, string>
            {
            };
            
            foreach (var title in titles)
            {
                ExcelRange = ExcelSheet.Range[title.Key + lastRow];

                if (mergedTitiles.ContainsKey(title.Key))
                {
                    ExcelRange = ExcelSheet.Range[title.Key + lastRow, mergedTitiles[title.Key] + lastRow];
                    ExcelRange.Merge();
                }
                    
                ExcelRange.Value2 = title.Value;
                ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                ExcelRange.WrapText = true;
            }
        }
        
        /**
         * Удаляем все графики
         */
        private void DeleteAllCharts()
        {
            // Removes every chart on the sheet in one call. When there are none, Delete is not
            // called.
            ChartObjects chartObjects = ExcelSheet.ChartObjects() as ChartObjects;
            if (chartObjects.Count > 0)
            {
                chartObjects.Delete();
            }
        }
        
        /**
         * Создаем график
         */
        private void CreateChart(
            StockTradingGroundInfo tradingGroundInfo,
            int startChartRow, 
            int chartStartCell, 
            int chartEndCell, 
            string valuesColumn = "I"
        )
        {
            Logger.Instance.Debug("Строим график по торгам акции \"" + tradingGroundInfo.TradingGroundName + "\"");
            
            var colors = new List<int> {15570276, 36095, 2263842, 3937500, 8421376};

            string title = tradingGroundInfo.TradingGroundName;
            string chartTitle = tradingGroundInfo.TradingGroundName;
            
            var chartRng = ExcelSheet.Range["A" + startChartRow, "I" + (startChartRow + 15)];
            var chartsObject = ExcelSheet.ChartObjects();
            
            var chartObject = chartsObject.Add(chartRng.Left, chartRng.Top, chartRng.Width, chartRng.Height) as ChartObject;
            chartObject.Name = title;
            
            Chart chart = chartObject.Chart;
            chart.HasTitle = true;
            chart.HasLegend = false;
            
            chart.ChartTitle.Text = chartTitle;
            chart.ChartTitle.Font.Name = "Arial";
            chart.ChartTitle.Font.Size = 14;
            chart.ChartTitle.Font.Color = ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
            
            chart.ChartType = XlChartType.xlXYScatterLines;
            chart.ChartArea.Border.Color = ColorTranslator.ToOle(Color.LightGray);

            Axis valueAxis = (Axis) chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            
            valueAxis.HasTitle = true;
            valueAxis.AxisTitle.Font.Name = "Arial";
            valueAxis.AxisTitle.Font.Size = 9;
            valueAxis.AxisTitle.Font.Color = ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
            valueAxis.AxisTitle.Text = string.Empty;
            valueAxis.HasMajorGridlines = true;
            valueAxis.Border.LineStyle = XlLineStyle.xlLineStyleNone;
            
            valueAxis.TickLabels.Font.Name = "Arial";
            valueAxis.TickLabels.Font.Size = 10;
            valueAxis.TickLabels.Font.Color = ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
            
            Axis xAxisCategory = (Axis) chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            
            xAxisCategory.HasTitle = true;
            xAxisCategory.AxisTitle.Font.Name = "Arial";
            xAxisCategory.AxisTitle.Font.Size = 9;
            xAxisCategory.AxisTitle.Font.Color = ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
            xAxisCategory.AxisTitle.Text = string.Empty;
            
            xAxisCategory.TickLabels.Font.Name = "Arial";
            xAxisCategory.TickLabels.Font.Size = 10;
            xAxisCategory.TickLabels.Font.Color = ColorTranslator.ToOle(Color.FromArgb(0, 0, 0));
            
            // Only series creation goes through the saved dispatcher. Invoke blocks until it
            // finishes, while the rest of the chart setup runs on the pool thread.
            _myDispatcher.Invoke(() =>
            {
                Series newSeries = chart.SeriesCollection().NewSeries();
                newSeries.Values = ExcelSheet.Range[valuesColumn + chartStartCell, valuesColumn + chartEndCell];
                newSeries.XValues = ExcelSheet.Range["D" + chartStartCell, "D" + chartEndCell];
                newSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
                newSeries.Format.Line.ForeColor.RGB = 9109504;
                newSeries.Format.Line.Weight = 2.25f;
            });
            
            Logger.Instance.Debug("Успешно построили график по торгам акции \"" + tradingGroundInfo.TradingGroundName + "\"");
        }

        /**
         * Обновляет все графики на листе, иначе они не работают корректно, теряется нумерация
         */
        private void UpdateAllCharts()
        {
            // Walks the charts by index from 1 up to Count inclusive, since Excel collections are
            // numbered from 1.
            ChartObjects allCharts = ExcelSheet.ChartObjects() as ChartObjects;
            if (allCharts != null)
            {
                for (int chartPos = 1; chartPos <= allCharts.Count; chartPos++)
                {
                    ChartObject workingChartObject = ExcelSheet.ChartObjects(chartPos) as ChartObject;
                    foreach (Series series in workingChartObject.Chart.SeriesCollection())
                    {
                        // The formula is set to a placeholder and then the saved text is restored,
                        // so each series takes its ranges afresh.
                        string cachedFormula = series.Formula;
                        series.Formula = "=SERIES(,,1,1)";
                        series.Formula = cachedFormula;
                    }
                }
                // Leaves the active cell at A1 once the refresh is done.
                ExcelSheet.Range["A1"].Select();
            }
        }
    }
}
