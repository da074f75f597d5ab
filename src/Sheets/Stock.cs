/*
 * Fills an Excel worksheet with one stock's details, its trading history and its dividends, then
 * draws one price chart per trading venue. Process runs on the calling thread, saves that thread's
 * Dispatcher and starts a background task, so it returns at once. ProcessTask clears rows from 7
 * down, deletes the old charts and writes three blocks in a fixed order. The stock block starts at
 * row 3, and each later block starts three rows below the row GetLastRow returns. Chart series are
 * added through the saved Dispatcher, and a final pass re-applies every series formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.Helpers;
using Microsoft.Office.Interop.Excel;
using Task = System.Threading.Tasks.Task;
using System.Windows.Threading;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Helpers;
using ZenteVex.Sheets.Includes;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Акция.
    /// </summary>
    public sealed class Stock : Main
    {
        /// <summary>
        /// Потоковая обработка.
        /// </summary>
        private Dispatcher _myDispatcher;

        #region Переопределение макетов и написаний в конструкторе и другие

        /// <summary>
        /// Модельный конструктор.
        /// </summary>
        public Stock()
        {
            // Base-class sheet setup runs once for each Stock object, not on every Process call;
            // each Process call only refreshes the content of that sheet.
            AddSheet("GalnerelStockPage", true);
        }

        #endregion

        /// <summary>
        /// Обработка полученных данных, дополнение Excel, публика данных.
        /// </summary>
        public void Process(StockData stockData, List<StockTrading> listStockTradingsData, List<StockDividend> listStockDividendsData)
        {
            // обработка первичной проверки, чтобы листы для 
            ProcessBase();

            // Captured on the thread that calls Process, before the task starts, so CreateChart
            // can later run series creation back on this thread through Invoke. Each Process call
            // overwrites the field with the current caller's dispatcher.
            _myDispatcher = Dispatcher.CurrentDispatcher;

            #pragma warning disable 4014
            Task.Run(() =>
            {
                ProcessTask(stockData, listStockTradingsData, listStockDividendsData);
            })
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug(t.Exception?.ToString());
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
            #pragma warning restore 4014
        }
        /// <summary>
        /// Задание, обработки сторонних данных.
        /// </summary>
        private void ProcessTask(StockData stockData, List<StockTrading> listStockTradingsData, List<StockDividend> listStockDividendsData)
        {
            // From here to the final log line the steps run in a fixed order. Clearing old rows
            // and deleting charts come first, so new charts do not pile on top of old ones.
            // Trading is written before dividends because each block's start row comes from
            // GetLastRow after the previous block.
            Logger.Instance.Debug("Запущен поток для обновления данных по акции");

            // обработка, если есть данные ниже, то они удаляются
            if (ExcelSheet.UsedRange.Rows.Count > 6)
            {
                // Builds the bottom-right address from the used range's size. For example, 14 used
                // columns and 60 used rows give column N, so the range ends at N60.
                var endColumn = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                // Rows are cleared only from row 7 down, and only when more than six rows are
                // used. Rows 1 to 6 stay, and the stock block rewrites its own cells in those rows
                // on each run.
                CleanRange("A7", endColumn);
            }

            // удаление всех графиков на листе
            DeleteAllCharts();

            // обработка данных без блокировки (основной)
            ProcessStockData(stockData, 1, 3);
            // обработка данных без блокировки (торги)
            ProcessStockTradingsData(listStockTradingsData, 1, GetLastRow() + 3);
            // обработка данных без блокировки (дивиденды)
            ProcessDividendsData(listStockDividendsData, 1, GetLastRow() + 3);

            // подготовка страницы после загрузки, чтобы выровнять размеры.
            PrepareSheetAfterLoading();
            // создание графиков
            UpdateAllCharts();

            Logger.Instance.Debug("Поток закончил обновление данных по акции");
        }
        /// <summary>
        /// Обработка основных данных по акции.
        /// </summary>
        /// <param name="stockData">Данные по акции.</param>
        /// <param name="startColumn">Начальная колонка.</param>
        /// <param name="startRow">Начальная строка.</param>
        private void ProcessStockData(StockData stockData, int startColumn, int startRow)
        {
            // A missing stock record skips only this block. The trading and dividend blocks still
            // run and start below whatever GetLastRow reports.
            if (stockData == null)
            {
                Logger.Instance.Debug("Данные по акции не найдены");
                return;
            }
            Logger.Instance.Debug("Данные по акции найдены, обрабатываем");

            // Labels go in column startColumn and in startColumn + 3, which are A and D when
            // startColumn is 1. Each value goes one column to the right of its label, in B or E,
            // on the same row.
            FillTranslationsForStockInformationBlock(stockData.StockName, startColumn, startRow);

            // Styles one and two alternate row by row, in the same pattern as the label cells, so
            // each label and its value share a band.
            var cellStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            var cellStyle2 = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);

            // With startColumn 1 and startRow 3 this writes B6 to B10: issuer, stock kind, ISIN,
            // state registration number and SEDOL, next to the labels in A6 to A10.
            var currentColumn = GetExcelColumnName(startColumn + 1);
            var currentRow = startRow + 3;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.EmitentsName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.StocksKindsName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle2);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.ISIN, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.StateRegNumber, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle2);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.SEDOL, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle);
            currentRow++;

            // Auto-fitting after all five values are in makes column B wide enough for the longest
            // one.
            ExcelSheet.Columns[currentColumn].AutoFit();
            
            // Second value column, E6 to E9, beside the labels in D: nominal price formatted with
            // ToMinimumNumeric(2), then currency, announced volume and CUSIP.
            currentColumn = GetExcelColumnName(startColumn + 4);
            currentRow = startRow + 3;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.NominalPrice, XlHAlign.xlHAlignRight, CellFormatHelper.ToMinimumNumeric(2), cellStyle);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.CurrencyName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle2);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.AnnouncedVolume, XlHAlign.xlHAlignRight, CellFormatHelper.ToIntNumeric(), cellStyle);
            currentRow++;
            SetValue(ExcelSheet.Range[$"{currentColumn}{currentRow}"], stockData.CUSIP, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString(), cellStyle2);
            currentRow++;

            ExcelSheet.Columns[currentColumn].AutoFit();
        }
        /// <summary>
        /// Обработка данных по торгам акции.
        /// </summary>
        /// <param name="listStockTradingsData">Список данных по торгам акции.</param>
        /// <param name="startColumn">Начальная колонка.</param>
        /// <param name="startRow">Начальная строка.</param>
        private void ProcessStockTradingsData(List<StockTrading> listStockTradingsData, int startColumn, int startRow)
        {
            // Null or empty input writes nothing, not even a block header, and adds no chart.
            if (listStockTradingsData == null || listStockTradingsData.Count == 0)
            {
                Logger.Instance.Debug("Данные по торгам акции не найдены");
                return;
            }
            Logger.Instance.Debug("Данные по торгам акции найдены, обрабатываем");

            // настройки колонок
            var fieldSet1 = new SheetColumnSettings(EColumnFormattingType.AutoSize);
            // default(EColumnFormattingType) is the enum's zero member; it is used for the plain
            // columns currency and ticker.
            var fieldSet2 = new SheetColumnSettings(default(EColumnFormattingType));
            var fieldSet3 = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center);
            // fieldSet4 adds auto-size to numeric formatting, for market cap and volume; fieldSet5
            // is numeric only, for prices and percent changes. Every row reuses these same
            // instances.
            var fieldSet4 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) { MinimumNumericLength = 2};
            var fieldSet5 = new SheetColumnSettings(EColumnFormattingType.Numeric) { MinimumNumericLength = 2 };

            // список приоритетов
            var listPriorities = listStockTradingsData.Select(c => c.Priority).Distinct().OrderBy(c => c.Priority).ToList();

            // lastTradingRow marks where the next venue's section starts. Each section is a chart
            // area, then a header row, a column-title row and the data rows.
            var lastTradingRow = startRow;
            // Each distinct priority value forms one venue section, ordered by its Priority
            // property. Its TradingGroundName becomes the section header and the chart name, and
            // the rows inside a section are sorted by Date.
            foreach (var priority in listPriorities)
            {
                // список данных для записи
                var currentRows = listStockTradingsData.Where(c => c.Priority == priority).OrderBy(c => c.Date).ToList();

                // определение индексов
                // + 18 строк, чтобы графики были ровно по названию и остальной шапке
                var startChartRow = lastTradingRow + 18;
                // Layout example with lastTradingRow 20: the chart covers rows 20 to 35, the venue
                // name goes in row 38, column titles in row 39, and data rows start at
                // contentTitleIndex 40.
                var contentTitleIndex = startChartRow + 2;
                // endDataRow is one past the last data row. Five rows starting at row 40 give 45,
                // so the data fills rows 40 to 44.
                var endDataRow = contentTitleIndex + currentRows.Count;

                // заголовок
                FillTranslationsForTradingInformationBlock(priority.TradingGroundName, startColumn, startChartRow);

                // стиль строк
                PaginationInitStyleForRow();

                // список полей для данных по краткой информации
                var listFields = new List<Tuple<string, SheetColumnSettings>[]>();

                // для остального
                foreach (var stockTradingsData in currentRows)
                {
                    // Changes are multiplied by 100 for display as percent, so 0.0125 becomes
                    // 1.25. A missing value stays null, and the ?.ToString below then passes a
                    // null string for that cell.
                    var change1Day = stockTradingsData.Change1Day * 100;
                    var change30Day = stockTradingsData.Change30Day * 100;
                    var change365Day = stockTradingsData.Change365Day * 100;

                    // список полей
                    listFields.Add(new[]
                    {
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.TradingGroundName, fieldSet1),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.CurrencyName, fieldSet2),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.Ticker, fieldSet2),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.Date, fieldSet3),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.Capitalization?.ToString(), fieldSet4),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.OpenPrice?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.MaxPrice?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.MinPrice?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.LastPrice?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.AvarPrice?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(stockTradingsData.Overturn?.ToString(), fieldSet4),
                        new Tuple<string, SheetColumnSettings>(change1Day?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(change30Day?.ToString(), fieldSet5),
                        new Tuple<string, SheetColumnSettings>(change365Day?.ToString(), fieldSet5)
                    });
                }
                // currentRows comes from a priority found in the same list, so it has at least one
                // row and listFields[0] exists. All rows share the same field sets, so the first
                // row's settings describe every column.
                var settings = listFields[0].Select(c => c.Item2).ToList();
                // проставляем настройки
                SetFieldSettings(settings);
                // пишем строки
                UseFieldsForRows(startColumn, contentTitleIndex, listFields);

                // The chart reads rows contentTitleIndex to endDataRow - 1, with column D (dates)
                // as x values. It plots column I (last price) when any row has a last price,
                // otherwise column J (average price). These letters hold only while startColumn is
                // 1, because the fields fill columns A to N in the order listed above.
                CreateChart(priority.TradingGroundName, lastTradingRow, contentTitleIndex, endDataRow - 1, currentRows.Any(c => c.LastPrice != null) ? "I" : "J");

                // The next section starts two rows after the data. With data ending at row 44,
                // lastTradingRow becomes 47 and the next chart starts there.
                lastTradingRow = endDataRow + 2;
            }
        }
        /// <summary>
        /// Обработка данных по дивидендам акции.
        /// </summary>
        /// <param name="listStockDividendsData">Список данных по дивидендам.</param>
        /// <param name="startColumn">Начальная колонка.</param>
        /// <param name="startRow">Начальная строка.</param>
        private void ProcessDividendsData(List<StockDividend> listStockDividendsData, int startColumn, int startRow)
        {
            // Null or empty input writes nothing, so listFields below always has a first element
            // once it is reached.
            if (listStockDividendsData == null || listStockDividendsData.Count == 0)
            {
                Logger.Instance.Debug("Данные по дивидендам акции не найдены");
                return;
            }
            Logger.Instance.Debug("Данные по дивидендам акции найдены, обрабатываем");

            // заголовок
            FillTranslationsForDividendsInformationBlock(startColumn, startRow);

            // настройки колонок
            var fieldSet1 = new SheetColumnSettings(default(EColumnFormattingType));
            // Centred date columns for the two register-closing dates, the meeting one and the
            // dividend one.
            var fieldSet2 = new SheetColumnSettings(EColumnFormattingType.Center, EColumnFormattingType.Date);
            var fieldSet4 = new SheetColumnSettings(EColumnFormattingType.Numeric) { MinimumNumericLength = 2 };

            // список полей для данных по краткой информации
            var listFields = new List<Tuple<string, SheetColumnSettings>[]>();

            // для остального
            foreach (var stockDividendsData in listStockDividendsData)
            {
                // список полей
                listFields.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.Year?.ToString(), fieldSet1),
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.Summ?.ToString(), fieldSet4),
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.CurrencyName, fieldSet1),
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.DateOfCloseList, fieldSet2),
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.DateOfCloseListDividends, fieldSet2),
                    new Tuple<string, SheetColumnSettings>(stockDividendsData.DividendsPeriodsName, fieldSet1)
                });
            }
            // Rows are written in the order received, without sorting. Data starts at startRow +
            // 2, below the title row that FillTranslationsForDividendsInformationBlock writes at
            // startRow + 1.
            var settings = listFields[0].Select(c => c.Item2).ToList();
            // проставляем настройки
            SetFieldSettings(settings);
            // пишем строки
            UseFieldsForRows(startColumn, startRow + 2, listFields);
        }

        /// <summary>
        /// Заполнение переводов для основной информации.
        /// </summary>
        private void FillTranslationsForStockInformationBlock(string stockName, int startColumn, int startRow)
        {
            // названия полей "Краткая информация"
            var contentTitleFields1 = LocalizationProvider.Translate(GetType().Name, ELanguage.Russian, new[]
            {
                "stock",
                "stock_information",
                "emitent",
                "type",
                "isin",
                "state_registration_number",
                "sedol",
                "nominal",
                "currency",
                "quantity",
                "cusip"
            });

            // The translated strings are read by position, so the key order above must match the
            // indices used below. Index 0 is the title, 1 the block heading, 2 to 6 the left
            // labels and 7 to 10 the right labels.
            var leftColumn = GetExcelColumnName(startColumn);
            var rightColumn = GetExcelColumnName(startColumn + 3);
            var headerCellStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            var cellStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            var cellStyle2 = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);

            // Название и название
            ExcelRange = ExcelSheet.Range[$"{GetExcelColumnName(startColumn)}{startRow}"];
            // Row startRow holds the translated title, with the stock name one column to its
            // right, both in header style.
            ExcelRange.Value2 = contentTitleFields1[0];
            ExcelRange.Style = headerCellStyle;

            ExcelRange = ExcelSheet.Range[$"{GetExcelColumnName(startColumn + 1)}{startRow}"];
            ExcelRange.Value2 = stockName;
            ExcelRange.Style = headerCellStyle;

            // краткая информация
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 2)}"];
            // The block heading sits two rows below the title. The labels start on the next row
            // and alternate between styles one and two.
            ExcelRange.Value2 = contentTitleFields1[1];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 3)}"];
            ExcelRange.Value2 = contentTitleFields1[2];
            ExcelRange.Style = cellStyle;
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 4)}"];
            ExcelRange.Value2 = contentTitleFields1[3];
            ExcelRange.Style = cellStyle2;
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 5)}"];
            ExcelRange.Value2 = contentTitleFields1[4];
            ExcelRange.Style = cellStyle;
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 6)}"];
            ExcelRange.Value2 = contentTitleFields1[5];
            ExcelRange.Style = cellStyle2;
            ExcelRange = ExcelSheet.Range[$"{leftColumn}{(startRow + 7)}"];
            ExcelRange.Value2 = contentTitleFields1[6];
            ExcelRange.Style = cellStyle;

            // The right-hand labels use rows startRow + 3 to startRow + 6, one row fewer than the
            // left side, to match the four values written in column E.
            ExcelRange = ExcelSheet.Range[$"{rightColumn}{(startRow + 3)}"];
            ExcelRange.Value2 = contentTitleFields1[7];
            ExcelRange.Style = cellStyle;
            ExcelRange = ExcelSheet.Range[$"{rightColumn}{(startRow + 4)}"];
            ExcelRange.Value2 = contentTitleFields1[8];
            ExcelRange.Style = cellStyle2;
            ExcelRange = ExcelSheet.Range[$"{rightColumn}{(startRow + 5)}"];
            ExcelRange.Value2 = contentTitleFields1[9];
            ExcelRange.Style = cellStyle;
            ExcelRange = ExcelSheet.Range[$"{rightColumn}{(startRow + 6)}"];
            ExcelRange.Value2 = contentTitleFields1[10];
            ExcelRange.Style = cellStyle2;

            // Only the two label columns are fitted here; ProcessStockData fits the value columns
            // after filling them.
            ExcelSheet.Columns[leftColumn].AutoFit();
            ExcelSheet.Columns[rightColumn].AutoFit();
        }
        /// <summary>
        /// Заполнение переводов для торгов.
        /// </summary>
        /// <param name="tradingGroundName">Название площадки.</param>
        /// <param name="startColumn">Колонка, начала для запись блока.</param>
        /// <param name="startRow">Строка, начала для запись блока.</param>
        private void FillTranslationsForTradingInformationBlock(string tradingGroundName, int startColumn, int startRow)
        {
            // Row startRow gets the venue name and a height of 28 points; the column titles go on
            // the next row.
            var currentRow = startRow;

            ExcelSheet.Rows[currentRow].RowHeight = 28;
            ExcelRange = ExcelSheet.Range[$"{GetExcelColumnName(startColumn)}{currentRow}"];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = tradingGroundName;
            // The 14 keys below follow the same order as the 14 fields in each trading row, so
            // each title lines up with its column. Adding a field means adding its key at the same
            // position.
            currentRow++;

            // названия полей "Краткая информация"
            var contentTitleFields1 = LocalizationProvider.Translate(GetType().Name, ELanguage.Russian, new[]
            {
                "trading_floor",
                "currency",
                "ticker",
                "date",
                "market_cap",
                "open",
                "max",
                "min",
                "close",
                "average",
                "volume",
                "percent_per_day",
                "percent_per_month",
                "percent_per_year"
            });
            // заголовки колонок
            SetContentTitleFields(contentTitleFields1, currentRow, startColumn);
        }
        /// <summary>
        /// Заполнение переводов для Дивидендов.
        /// </summary>
        /// <param name="startColumn">Колонка, начала для запись блока.</param>
        /// <param name="startRow">Строка, начала для запись блока.</param>
        private void FillTranslationsForDividendsInformationBlock(int startColumn, int startRow)
        {
            // Same layout as the trading header: the title at startRow and column titles at
            // startRow + 1, leaving startRow + 2 for the first data row.
            var currentRow = startRow;

            ExcelSheet.Rows[currentRow].RowHeight = 28;
            ExcelRange = ExcelSheet.Range[$"{GetExcelColumnName(startColumn)}{currentRow}"];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            // Translation here is scoped by Name, while the stock and trading blocks use
            // GetType().Name.
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "dividends", ELanguage.Russian);
            // The six keys below match the six fields of each dividend row, in the same order.
            currentRow++;

            // названия полей "Краткая информация"
            var contentTitleFields1 = LocalizationProvider.Translate(Name, ELanguage.Russian, new[]
            {
                "year",
                "payment",
                "currency",
                "closure_of_registers_agm",
                "closure_of_registers_dividend",
                "period"
            });
            // заголовки колонок
            SetContentTitleFields(contentTitleFields1, currentRow, startColumn);
        }

        /// <summary>
        /// Создание графика на Excel Cell листе.
        /// </summary>
        /// <param name="tradingGroundName">Имя площадки.</param>
        /// <param name="startChartRow">Строка начала графика.</param>
        /// <param name="startDataRow">Строка начала данных.</param>
        /// <param name="endDataRow">Строка конца данных.</param>
        /// <param name="valueColumnChar">Значения оси Y.</param>
        private void CreateChart(string tradingGroundName, int startChartRow, int startDataRow, int endDataRow, string valueColumnChar = "I")
        {
            Logger.Instance.Debug($"Строим график по торгам акции \"{tradingGroundName}\"");

            var colors = new List<int>();
            colors.Add(15570276);
            colors.Add(36095);
            colors.Add(2263842);
            colors.Add(3937500);
            colors.Add(8421376);

            var chartStartCell = startDataRow;
            var chartEndCell = endDataRow;
            var valuesColumn = valueColumnChar;
            var graphName = tradingGroundName;
            var chartTitle = tradingGroundName;

            // пример с https://www.csharp-examples.net/office-excel-2013-add-chart-sheet/
            var chartRangeStart = ExcelSheet.Range[$"A{startChartRow}", $"{"I"}{startChartRow + 15}"];
            var chartObjects = ExcelSheet.ChartObjects() as ChartObjects;

            var chartObject = chartObjects?.Add(chartRangeStart.Left, chartRangeStart.Top, chartRangeStart.Width, chartRangeStart.Height) as ChartObject;

            chartObject.Name = graphName;
            var chart = chartObject?.Chart;

            // Chart styles
            chart.HasTitle = true;
            // The legend is hidden because the chart holds a single series; the title repeats the
            // venue name, which is also the chart object's name.
            chart.HasLegend = false;
            chart.ChartTitle.Text = chartTitle;
            chart.ChartTitle.Font.Name = @"Arial";
            chart.ChartTitle.Font.Size = 14;
            chart.ChartTitle.Font.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0x00, 0x00, 0x00)));
            chart.ChartType = XlChartType.xlXYScatterLines;
            chart.ChartArea.Border.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGray));

            // Y 
            Axis yAxis = chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            yAxis.HasTitle = true;
            yAxis.AxisTitle.Font.Name = @"Arial";
            yAxis.AxisTitle.Font.Size = 9;
            yAxis.AxisTitle.Font.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0x00, 0x00, 0x00)));
            // The axis title is switched on but given empty text, so no caption shows even though
            // its font is set.
            yAxis.AxisTitle.Text = string.Empty;
            yAxis.HasMajorGridlines = true;
            yAxis.Border.LineStyle = XlLineStyle.xlLineStyleNone;
            yAxis.TickLabels.Font.Name = @"Arial";
            yAxis.TickLabels.Font.Size = 10;
            yAxis.TickLabels.Font.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0x00, 0x00, 0x00)));

            // X
            Axis xAxis = chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            xAxis.HasTitle = true;
            xAxis.AxisTitle.Font.Name = @"Arial";
            xAxis.AxisTitle.Font.Size = 9;
            xAxis.AxisTitle.Font.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0x00, 0x00, 0x00)));
            xAxis.AxisTitle.Text = string.Empty;
            xAxis.TickLabels.Font.Name = @"Arial";
            xAxis.TickLabels.Font.Size = 10;
            xAxis.TickLabels.Font.Color = (int)(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(0x00, 0x00, 0x00)));

            // Data
            _myDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                // Series creation runs synchronously on the dispatcher saved in Process, so the
                // background thread waits here until the series exists. The styling above runs on
                // the background thread itself.
                Series series = ((SeriesCollection)chart.SeriesCollection(Type.Missing)).NewSeries();
                // Both ranges cover rows chartStartCell to chartEndCell. For five rows from row 40
                // they are I40:I44 (or J40:J44) for values and D40:D44 for x values.
                series.Values = ExcelSheet.Range[$"{valuesColumn}{chartStartCell}", $"{valuesColumn}{chartEndCell}"];
                series.XValues = ExcelSheet.Range[$"D{chartStartCell}", $"D{chartEndCell}"];
                series.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
                series.Format.Line.ForeColor.RGB = 9109504;
                series.Format.Line.Weight = 2.25f;
            }));

            Logger.Instance.Debug($"Успешно построили график по торгам акции \"{tradingGroundName}\"");
        }

        /// <summary>
        /// Обновление всех графиков на листе.
        /// </summary>
        private void UpdateAllCharts()
        {
            // Runs after PrepareSheetAfterLoading and does nothing if the sheet returns no chart
            // collection.
            if (ExcelSheet.ChartObjects() is ChartObjects chartObjects)
            {
                // Chart objects are indexed from 1, as Excel collections are, so the loop runs
                // from 1 to Count inclusive.
                for (var j = 1; j <= chartObjects.Count; j++)
                {
                    var chartObject = ExcelSheet.ChartObjects(j) as ChartObject;

                    // Each series' formula is saved, replaced with a minimal placeholder and then
                    // set back, so Excel re-reads the series from its stored ranges. After all
                    // charts, A1 is selected.
                    foreach (Series s in (SeriesCollection)chartObject.Chart.SeriesCollection())
                    {
                        // Get current formula of a series.
                        string tmpformula = s.Formula;
                        // Check if chart series could have data.
                        s.Formula = "=SERIES(,,1,1)";
                        // Update formula.
                        s.Formula = tmpformula;
                    }
                }
                // Move active cell to A1.
                ExcelSheet.Range["A1"].Select();
            }
        }
        /// <summary>
        /// Ширина колонок листа.
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float>
        {
            30f,
            15f,
            10f,
            10f,
            20f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f,
            15f
        }; 
        
        /// <summary>
        /// Высота строк листа.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>
        {
            30f,
            15f,
            20f,
            15f,
            20f,
        };
        /// <summary>
        /// Блокированный диапазон ячейки, контактная информация.
        /// </summary>
        protected override Range HeaderContactBlock => ExcelSheet.Range["D1"];

        /// <summary>
        /// Блокированный диапазон ячейки, почта.
        /// </summary>
        protected override Range HeaderMailBlock => ExcelSheet.Range["E1"];
    }
}
