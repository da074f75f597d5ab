/*
 * Builds a bond market map for a watchlist on an Excel sheet. The caller's list of bonds is sorted
 * and written as a table from row 28, under a merged title at row 26. The bonds are then plotted
 * as a yield-versus-duration scatter chart. Process hands the chart options to the base class and
 * runs ProcessTask on a thread pool task, so it returns before the sheet changes. ProcessTask
 * clears old rows and the chart, writes the title and the rows, groups rows by currency, and
 * passes the row ranges to SetContentChartData through _myDispatcher. Table and chart drop Coupon
 * rows from the same sorted list, which keeps the chart's row ranges in line with the written
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using ExcelStyle = Microsoft.Office.Interop.Excel.Style;
using Label = System.Windows.Forms.Label;
using Font = System.Drawing.Font;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Sheet-specific layout comes from the overridden properties below. Sheet access, cleaning,
    /// row writing, axis scaling and the shared chart fields (_chart, _chartName, _isShowLabels,
    /// _isRemoveOutliers, _myDispatcher) live in BondMapsBase.
    /// </summary>
    public sealed class WatchlistBondMap : BondMapsBase
    {
        /// <summary>
        /// Marker colours, one per plotted currency group in plotting order; after the eighth group
        /// the index wraps, so a ninth currency reuses the first colour.
        /// </summary>
        private readonly int[] _chartColors = { 0xFF, 0xFF0000, 0x8000, 0x99FF, 0xFF00FF, 0xFFCC00, 0xCCFF, 0x999999 };

        #region Constructor
        public WatchlistBondMap()
        {
            AddSheet("GalnerelWatchlistMap", true);
        }
        #endregion

        #region Public methods
        public void Process(List<BondmapByWatchlist> listBondmapByWatchlistData, string bondMapName, string chartName, bool isRemoveOutliers, bool isShowLabels)
        {
            ProcessBase(chartName, isRemoveOutliers, isShowLabels);
            // The options are stored synchronously before the task starts, so the task reads the
            // values of this call; the task itself is not kept, so callers cannot wait for it and
            // its exceptions are not observed here.
            Task.Run(() => ProcessTask(listBondmapByWatchlistData, bondMapName));
        }
        #endregion

        #region Override properties
        /// <summary>
        /// Used as the localization section for the title and the legend captions, not as the
        /// worksheet name, which the constructor passes separately.
        /// </summary>
        protected override string Name => @"BondMaps";
        /// <summary>
        /// Fifteen widths, one per title key below and per value written in each table row; the
        /// twelfth, for the yield type column, is zero.
        /// </summary>
        protected override List<float> ListColumnsWidth =>
            new List<float> { 15, 30, 20, 15, 15, 15, 15, 15, 15, 15, 15, 0, 15, 15, 15 };
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 15, 15, 15 };
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "currency", "issue", "isin", "maturity", "put_call", "stock_exchange", "date", "indicative_price",
            "indicative_price_type", "ytm_effective",
            "ytm_effective_offert", "indicative_yield_type", "aci", "duration", "dur_to"
        };
        /// <summary>
        /// Row of the column titles; the table is written from the next row, 28, and anything below
        /// this row is cleared before each load.
        /// </summary>
        protected override int SheetTitleRowIndex => 27;
        #endregion

        private void ProcessTask(List<BondmapByWatchlist> listBondmapByWatchlistData, string bondMapName)
        {
            Logger.Instance.Debug(@"Запущен поток для обновления графика и данных по картам рынка");

            // Метод UsedRange не учитывает данные созданные OpenXml API - очистка всего содержимого листа вручную.
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // The bottom-right corner comes from the used range's column and row counts. For
                // example, 15 columns and 40 rows give column 15's letter with row 40, so the
                // cleared block runs from A28 to there.
                var endRange = $"{GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count)}{ExcelSheet.UsedRange.Rows.Count}";
                CleanRange($"A28", endRange);
            }
            // Clear the chart after loading new data
            ClearChart(_chart, _chartName);

            // Sorting by currency first keeps each currency's rows together, which the grouping in
            // ProcessChart depends on. Within a currency, string order puts Clearance, Coupon,
            // Maturity, Offer, Put/Call in that sequence, so once Coupon rows are dropped each
            // series of a currency occupies one unbroken block of rows.
            List<BondmapByWatchlist> emissionsList = listBondmapByWatchlistData
                .OrderBy(c => c.CurrencyName)
                .ThenBy(c => c.IndicativeYieldType)
                .ThenBy(c => c.Document).ToList();

            if (emissionsList != null && emissionsList.Count > 0)
            {
                // The chart is created only when there are rows, at position 5, 60; with an empty
                // list ProcessChart returns before touching it.
                _chart = GetContentChart(bondMapName, 5, 60);
            }

            // Fill header of the table with loading results.
            ProcessHeaders(bondMapName, 1, 26);
            // Fill the results of loading by emissions.
            ProcessBondmapListEmissions(emissionsList, 1, 28);

            // Построение графика с соблюдением логики отображения.
            ProcessChart(emissionsList, 28);

            // Runs after both table and chart, whether or not any rows were written.
            PrepareSheetAfterLoading();
            Logger.Instance.Debug(@"Поток закончил обновление графика и данных по картам рынка");
        }

        private void ProcessHeaders(string bookmapName, int startColumn, int startRow)
        {
            // Translate returns an indexed collection here; only its first entry is used, as the
            // title text placed before the bond map name.
            var titlesHeader = LocalizationProvider.Translate(Name, ELanguage.Russian, "bondmap");
            ExcelStyle headerStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            var s = GetExcelColumnName(startColumn);
            var e = GetExcelColumnName(startColumn + 3);
            // The title spans four columns starting at startColumn (columns 1 to 4 when
            // startColumn is 1), merged into one cell at startRow.
            ExcelRange = ExcelSheet.Range[$@"{s}{startRow}", $@"{e}{startRow}"];
            ExcelRange.Merge(Type.Missing);
            ExcelRange.Value2 = $@"{titlesHeader[0]} {bookmapName}";
            ExcelRange.Style = headerStyle;
        }

        private void ProcessBondmapListEmissions(List<BondmapByWatchlist> listBondmapByWatchlistData, int startColumn,
            int startRow)
        {
            if (listBondmapByWatchlistData == null || listBondmapByWatchlistData.Count == 0)
            {
                Logger.Instance.Debug(@"Данные для обновления данных по бумагам для карт рынка не найдены");
                return;
            }

            // Выкидываем из обработки на добавление в Excel строки бумаги с купонными типами, так как Модифицированная дюрация нулевая, а ставки эффективности НД, т.к. использовать кол-во NaN в Excel из нашей REST Api для формирования графика - весьма тяжело задачка
            List<BondmapByWatchlist> emissionsList = listBondmapByWatchlistData.Where(c => c.IndicativeYieldType != "Coupon").ToList();
            if (emissionsList == null || emissionsList.Count == 0)
            {
                Logger.Instance.Debug(
                    @"Данные без купонного типа для обновления данных по бумагам для карт рынка не найдены");
                return;
            }

            Logger.Instance.Debug(@"Данные для обновления данных по бумагам для карт рынка найдены, обрабатываем");

            // Each settings object is shared by every row, and the pairing in each row below
            // decides which format a column gets. The maturity yield uses the durTo settings
            // (FixedNumericLength 2) and the offer yield uses the price settings
            // (FixedNumericLength 4).
            SheetColumnSettings columnSettingsDate = new SheetColumnSettings(
                new[] { EColumnFormattingType.Date, EColumnFormattingType.Center });
            SheetColumnSettings columnSettingsStockExchangeName = new SheetColumnSettings(
                new[] { EColumnFormattingType.AutoSize, EColumnFormattingType.Left });
            SheetColumnSettings columndSettingsIndicativePriceType = new SheetColumnSettings(
                new[] { EColumnFormattingType.Center });
            SheetColumnSettings columndSettingsDur = new SheetColumnSettings(
                new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric })
            { FixedNumericLength = 1 };
            SheetColumnSettings columndSettingsDurTo = new SheetColumnSettings(
                new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric })
            { FixedNumericLength = 2 };
            SheetColumnSettings columnSettingsIndicativePrice = new SheetColumnSettings(
                new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric })
            { FixedNumericLength = 4 };
            SheetColumnSettings columnSettingsNkd = new SheetColumnSettings(
                new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric })
            { MinimumNumericLength = 2 };
            List<Tuple<string, SheetColumnSettings>[]> emissionListFields = new List<Tuple<string, SheetColumnSettings>[]>();
            foreach (BondmapByWatchlist emission in emissionsList)
            {
                // Значения таблицы, также отображаются на графике, поэтому они должны быть корректной длины.
                // Также они не могут отображать пустое значение, т.к. Excel добавляет 0, что приводит к уменьшению 
                // точки на графике относительно начала координат.
                var clearanseIndicativeYield = emission.IndicativeYieldType == "Clearance" ||
                                               emission.IndicativeYieldType == "Maturity"
                    ? emission.IndicativeYield * 100
                    : null;
                // At most one of the two yield columns is filled per row, chosen by yield type.
                // The other stays null, so its cell is empty rather than 0. A yield of 0.085 is
                // written as 8.5.
                var offerIndicativeYield = emission.IndicativeYieldType == "Offer" ||
                                           emission.IndicativeYieldType == "Put/Call"
                    ? emission.IndicativeYield * 100
                    : null;
                // Переводим продолжительность в бумагах в годы
                var dur = emission.Dur / 365;
                // Both durations are divided by 365 to turn days into years, so 730 becomes 2; a
                // null duration stays null and leaves its cell empty.
                var durTo = emission.DurTo / 365;

                // Tuple position fixes the sheet column from startColumn 1: currency A, issue B,
                // ISIN C, maturity D, offer date E, exchange F, date G, price H, price type I,
                // yield to maturity J, yield to offer K, yield type L, Nkd M, duration N, duration
                // to offer O. SetContentChartData reads B, J, K, N and O by letter, so reordering
                // these breaks the chart.
                emissionListFields.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(emission.CurrencyName,
                        columndSettingsIndicativePriceType),
                    new Tuple<string, SheetColumnSettings>(emission.Document, columnSettingsStockExchangeName),
                    new Tuple<string, SheetColumnSettings>(emission.ISINCode, columndSettingsIndicativePriceType),
                    new Tuple<string, SheetColumnSettings>(emission.MaturityDate, columnSettingsDate),
                    new Tuple<string, SheetColumnSettings>(emission.OffertDate, columnSettingsDate),
                    new Tuple<string, SheetColumnSettings>(emission.TradingGroundName, columnSettingsStockExchangeName),
                    new Tuple<string, SheetColumnSettings>(emission.Date, columnSettingsDate),
                    new Tuple<string, SheetColumnSettings>(emission.IndicativePrice?.ToString(), columnSettingsIndicativePrice),
                    new Tuple<string, SheetColumnSettings>(emission.IndicativePriceType, columndSettingsIndicativePriceType),
                    new Tuple<string, SheetColumnSettings>(clearanseIndicativeYield?.ToString(), columndSettingsDurTo),
                    new Tuple<string, SheetColumnSettings>(offerIndicativeYield?.ToString(), columnSettingsIndicativePrice),
                    new Tuple<string, SheetColumnSettings>(emission.IndicativeYieldType, columndSettingsIndicativePriceType),
                    new Tuple<string, SheetColumnSettings>(emission.Nkd?.ToString(), columnSettingsNkd),
                    new Tuple<string, SheetColumnSettings>(dur?.ToString(), columndSettingsDur),
                    new Tuple<string, SheetColumnSettings>(durTo?.ToString(), columndSettingsDur)
                });
            }

            // Settings are taken from the first row only, which is enough because every row holds
            // the same objects in the same order; the list is known to be non-empty here.
            List<SheetColumnSettings> listFieldSettings = emissionListFields[0].Select(c => c.Item2).ToList();
            SetFieldSettings(listFieldSettings);

            // Writes one sheet row per filtered emission from startRow down, in the sorted order
            // that ProcessChart replays.
            UseFieldsForRows(startColumn, startRow, emissionListFields, false);
            Logger.Instance.Debug(@"Поток закончил обновление данных по бумагам для карт рынка");
        }

        private void ProcessChart(List<BondmapByWatchlist> listBondmapByWatchlistData, int startRow)
        {
            // Only the unfiltered count is checked; a list made only of Coupon rows passes this
            // check and produces no plotted groups.
            if (_chart == null || listBondmapByWatchlistData.Count == 0)
            {
                Logger.Instance.Debug(@"График пуст или отсутствуют данные");
                return;
            }

            Logger.Instance.Debug(@"Строим график на основе полученных данных");

            // Фильтруем данные, для графика необходимо использовать только облигации без купонной доходности.
            List<BondmapByWatchlist> emissionsList = listBondmapByWatchlistData.Where(c => c.IndicativeYieldType != "Coupon").ToList();
            // Each dictionary describes one currency group: its name and the first and last rows
            // of its maturity and offer series, stored as strings, with "0" meaning the group has
            // no row of that kind.
            List<Dictionary<string, string>> emissionCharts = new List<Dictionary<string, string>>();

            // Row counter advanced once per filtered emission, in the same order and with the same
            // Coupon filter as the written table.
            var emissionReference = startRow - 1;
            string chartName = null;
            var chartClearStartRow = 0;
            var chartClearLastRow = 0;
            var chartOfferStartRow = 0;
            var chartOfferLastRow = 0;

            for (var index = 0; index < emissionsList.Count; index++)
            {
                BondmapByWatchlist emission = emissionsList[index];
                emissionReference++;

                // Проверка на создание нового графика.
                if (chartName == null)
                {
                    chartName = emission.CurrencyName;
                }
                // Only these four yield types extend a series range; any other type advances the
                // row counter without joining either series.
                if (emission.IndicativeYieldType == "Clearance" || emission.IndicativeYieldType == "Maturity")
                {
                    if (chartClearStartRow == 0)
                    {
                        chartClearStartRow = emissionReference;
                    }
                    chartClearLastRow = emissionReference;
                }
                else if (emission.IndicativeYieldType == "Offer" || emission.IndicativeYieldType == "Put/Call")
                {
                    if (chartOfferStartRow == 0)
                    {
                        chartOfferStartRow = emissionReference;
                    }
                    chartOfferLastRow = emissionReference;
                }

                // Завершение обработки каждой валютной карты, для построения графика - загружаем в словарь в виду сложности 
                // построения графика и сильной связаности построения графика с логикой создания каждой валютной карты.
                // Поэтому построение графика будет в отдельном потоке.
                if (index == emissionsList.Count - 1 || emissionsList[index + 1].CurrencyName != chartName)
                {
                    // A group is closed at its last row: the next emission has another currency, or
                    // this is the last one. Its ranges are stored, the counters reset to 0, and the
                    // name is cleared for the next currency.
                    emissionCharts.Add(new Dictionary<string, string>
                    {
                        {"chart_name", chartName},
                        {"clear_startRow", chartClearStartRow.ToString()},
                        {"clear_lastRow", chartClearLastRow.ToString()},
                        {"offer_startRow", chartOfferStartRow.ToString()},
                        {"offer_lastRow", chartOfferLastRow.ToString()}
                    });

                    chartName = null;
                    chartClearStartRow = 0;
                    chartClearLastRow = 0;
                    chartOfferStartRow = 0;
                    chartOfferLastRow = 0;
                }
            }

            // Series are built through _myDispatcher rather than directly on this task's thread.
            _myDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => SetContentChartData(emissionCharts)));
        }

        private void SetContentChartData(List<Dictionary<string, string>> emissionCharts)
        {
            // First and last data rows come from the base class and bound the axis ranges below,
            // across all currencies at once.
            var firstRow = GetFirstDataRow();
            var lastRow = GetLastRow();

            SeriesCollection seriesCollection = (SeriesCollection) _chart.SeriesCollection(Type.Missing);
            List<Dictionary<string, string>> filteredEmissionCharts =
                emissionCharts.Where(c => c["clear_startRow"] != "0" || c["offer_startRow"] != "0").ToList();
            var index = 0;
            // Label line height shrinks with the number of plotted currencies: 3 groups give
            // floor(20 / 3) = 6 and 10 groups give 2, while a single group gets 15.
            var lineHeight = filteredEmissionCharts.Count > 1
                ? (int) Math.Floor(20.0 / filteredEmissionCharts.Count)
                : 15;
            foreach (Dictionary<string, string> emissionChart in filteredEmissionCharts)
            {
                var chartClearBeginRow = emissionChart["clear_startRow"];
                var chartClearEndRow = emissionChart["clear_lastRow"];
                var chartOfferBeginRow = emissionChart["offer_startRow"];
                var chartOfferEndRow = emissionChart["offer_lastRow"];

                // Доходность к погашению
                if (chartClearBeginRow != "0" && chartClearEndRow != "0")
                {
                    // Maturity series plots yields from column J on the Y axis against durations
                    // in years from column N on the X axis, drawn as squares.
                    Range chartClearYValues = ExcelSheet.Range[$@"J{chartClearBeginRow}", $@"J{chartClearEndRow}"];
                    Range chartClearXValues = ExcelSheet.Range[$@"N{chartClearBeginRow}", $@"N{chartClearEndRow}"];
                    Series clearSeries = seriesCollection.NewSeries();
                    clearSeries.Values = chartClearYValues;
                    clearSeries.XValues = chartClearXValues;
                    // The series name is the currency, so the legend lists currencies. Both series
                    // of one currency share that name and colour and differ only by marker shape.
                    clearSeries.Name = emissionChart["chart_name"];
                    clearSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleSquare;
                    clearSeries.MarkerBackgroundColor = _chartColors[index];
                    clearSeries.MarkerForegroundColor = _chartColors[index];
                    clearSeries.HasLeaderLines = true;
                    clearSeries.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
                    clearSeries.LeaderLines.Border.Color = _chartLeaderLinesColor;
                    clearSeries.Select();
                    if (_isShowLabels)
                    {
                        // Label texts are the issue names in column B over the same rows as the
                        // points.
                        var issueRange = ExcelSheet.Range[$@"B{chartClearBeginRow}", $@"B{chartClearEndRow}"];
                        ShowLabelsOnChart(clearSeries, chartClearXValues, issueRange, lineHeight);
                    }
                }

                // Доходность к оферте / Возврат по Пут-колу (Ставка досрочного выкупа облигаций по актуальному для Покупателя варианту выкупа - по Офферу или по Пут-колу).
                if (chartOfferBeginRow != "0" && chartOfferEndRow != "0")
                {
                    // Offer series reads yields from column K and durations to offer from column
                    // O, drawn as triangles.
                    Range chartOfferYValues = ExcelSheet.Range[$@"K{chartOfferBeginRow}", $@"K{chartOfferEndRow}"];
                    Range chartOfferXValues = ExcelSheet.Range[$@"O{chartOfferBeginRow}", $@"O{chartOfferEndRow}"];
                    Series offerSeries = seriesCollection.NewSeries();
                    offerSeries.Values = chartOfferYValues;
                    offerSeries.XValues = chartOfferXValues;
                    offerSeries.Name = emissionChart["chart_name"];
                    offerSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleTriangle;
                    offerSeries.MarkerBackgroundColor = _chartColors[index];
                    offerSeries.MarkerForegroundColor = _chartColors[index];
                    offerSeries.HasLeaderLines = true;
                    offerSeries.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
                    offerSeries.LeaderLines.Border.Color = _chartLeaderLinesColor;
                    offerSeries.Select();
                    if (_isShowLabels)
                    {
                        var issueRange = ExcelSheet.Range[$@"B{chartOfferBeginRow}", $@"B{chartOfferEndRow}"];
                        ShowLabelsOnChart(offerSeries, chartOfferXValues, issueRange, lineHeight);
                    }
                }

                // The post-increment compares the old value, so after the eighth currency (index
                // 7) the index returns to 0 and colours repeat from the first.
                if (index++ == 7) index = 0;
            }

            // Moves the sheet selection back to A1 after the series Select calls above.
            ExcelSheet.Range["A1"].Select();
            try
            {
                // Y axis scale is derived from both yield columns J and K over all data rows, with
                // outliers handled per the flag. A COMException is logged and the axis is left as
                // it was.
                SetChartYAxis(_chart, ExcelSheet.Range[$@"J{firstRow}", $@"K{lastRow}"], _isRemoveOutliers);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($@"Unable to got mode from Range [J{firstRow} ; K{lastRow}]");
            }
            try
            {
                // X axis scale is derived from both duration columns N and O over all data rows,
                // with the same logging on COMException.
                SetChartXAxis(_chart, ExcelSheet.Range[$@"N{firstRow}", $@"O{lastRow}"]);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($@"Unable to got mode from Range [N{firstRow} ; O{lastRow}]");
            }

            // Add a label to express your post position to the chart as a mark.
            if (VstoSheet.Controls.Contains(@"label_maturity_char"))
                VstoSheet.Controls.Remove(@"label_maturity_char");
            // Named controls are removed before being re-added so repeated loads keep one copy of
            // each caption. The square glyph explains the maturity markers, which the legend,
            // listing only currencies, does not.
            var chartLabelClearMarkerSign = new Label
            {
                Text = @"■",
                ForeColor = Color.Black,
                Font = new Font(@"Arial", 12, FontStyle.Regular)
            };
            chartLabelClearMarkerSign.BringToFront();
            // AddControl takes left, top, width and height in points: the square sits at 20, 329
            // in a 10 by 10 box, just left of its caption at 30, 330.
            VstoSheet.Controls.AddControl(chartLabelClearMarkerSign, 20, 329, 10, 10, @"label_maturity_char");
            // Add label to express your post position to the chart as text.
            if (VstoSheet.Controls.Contains(@"label_maturity"))
                VstoSheet.Controls.Remove(@"label_maturity");
            var chartLabelClear = new Label
            {
                Text = LocalizationProvider.Translate(Name, "yield_to_maturity", ELanguage.Russian),
                ForeColor = Color.Black,
                Font = new Font("Arial", 10, FontStyle.Regular)
            };
            chartLabelClear.BringToFront();
            VstoSheet.Controls.AddControl(chartLabelClear, 30, 330, 135, 12, @"label_maturity");

            if (VstoSheet.Controls.Contains(@"label_put_cal_char"))
                VstoSheet.Controls.Remove(@"label_put_cal_char");
            // The triangle glyph mirrors the offer series markers and sits about 15 points below
            // the square, at 20, 344.
            var chartLabelOfferMarkerSign = new Label
            {
                Text = @"▲",
                ForeColor = Color.Black,
                Font = new Font("Arial", 8, FontStyle.Regular)
            };
            chartLabelOfferMarkerSign.BringToFront();
            VstoSheet.Controls.AddControl(chartLabelOfferMarkerSign, 20, 344, 10, 10, @"label_put_cal_char");
            // Add label to express your post position to the chart as text.
            if (VstoSheet.Controls.Contains(@"label_put_cal"))
                VstoSheet.Controls.Remove(@"label_put_cal");
            var chartLabelOffer = new Label
            {
                Text = LocalizationProvider.Translate(Name, "yield_to_put_call", ELanguage.Russian),
                ForeColor = Color.Black,
                Font = new Font("Arial", 10, FontStyle.Regular)
            };
            chartLabelOffer.BringToFront();
            VstoSheet.Controls.AddControl(chartLabelOffer, 30, 342, 135, 12, @"label_put_cal");
        }

        protected override Microsoft.Office.Tools.Excel.Chart GetContentChart(string chartTitle, double posX, double posY)
        {
            // The base chart is created first; this override only adds a bottom legend using the
            // base chart font name and colour at size 10, which is where the currency series names
            // appear.
            Microsoft.Office.Tools.Excel.Chart chart = base.GetContentChart(chartTitle, posX, posY);
            chart.HasLegend = true;
            chart.Legend.Position = XlLegendPosition.xlLegendPositionBottom;
            chart.Legend.Font.Name = _chartFontName;
            chart.Legend.Font.Size = 10;
            chart.Legend.Font.Color = _chartFontColor;
            return chart;
        }
    }
}
