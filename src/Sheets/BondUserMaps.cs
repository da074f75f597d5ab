/*
 * Fills an Excel sheet with a user bond map: a merged title in row 23, then one row per matching
 * issue from row 26 down, then a scatter chart of effective yield against duration. Process runs
 * synchronously only long enough to set up the chart settings, then hands the sheet work to a
 * background task. That task clears old rows and the old chart, writes the title and rows, and
 * finally sends the chart update through _myDispatcher. All steps share the base class state
 * (_chart, _chartName, ExcelSheet, ExcelRange), so they run in a fixed order inside ProcessTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.REST;
using ZenteVex.REST.Data;
using Microsoft.Office.Interop.Excel;
using Series = Microsoft.Office.Interop.Excel.Series;

namespace ZenteVex.Sheets
{
    public sealed class BondUserMaps : BondMapsBase
    {
        public BondUserMaps()
        {
            // The sheet is registered under the name GalnerelUserMap as soon as the object is
            // built, so Process can assume it exists.
            AddSheet("GalnerelUserMap", true);
        }

        public void Process(List<EmissionSearch> listEmissionSearchData, string bondMapName, string chartName, bool isRemoveOutliers, bool isShowLabels)
        {
            // Runs before the chart column fields are set, so those assignments are what the chart
            // uses, whatever ProcessBase leaves in them.
            ProcessBase(chartName, isRemoveOutliers, isShowLabels);

            // X reads column I (duration in years) and Y reads column H (effective yield),
            // matching the ninth and eighth entries of ArraySheetTitlesKeys.
            _chartColumnDataX = "I";
            _chartColumnDataY = "H";
            _chartColumnComments = "A";
            _chartSeriesName = Localization.LocalizationProvider.Translate(Name, "maturity");

            // Fire-and-forget: Process returns at once, and any exception inside the task is not
            // seen by the caller.
            Task.Run(() => { ProcessTask(listEmissionSearchData, bondMapName); });
        }

        protected override string Name
        {
            get { return "BondMaps"; }
        }

        protected override List<float> ListColumnsWidth { get { return new List<float> { 30, 20, 15, 15, 20, 15, 15, 15, 15 }; } }

        protected override string[] ArraySheetTitlesKeys
        {
            get
            {
                return new[] { "issue", "isin", "maturity", "put_call", "stock_exchange", "date", "indicative_price", "user_ytm_effective", "user_duration" };
            }
        }

        #region GALNEREL_Bondmap processing

        void ProcessTask(List<EmissionSearch> listEmissionSearchData, string bondMapName)
        {
            Logger.Instance.Debug("Запущен поток для обновления графика и данных по пользовательским картам рынка");

            // Removes rows left by an earlier run; with 40 used rows and 9 used columns, A26:I40
            // is cleared, while rows 1 to 25 are kept.
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                var rightCorner = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A26", rightCorner);
            }

            ClearChart(_chart, _chartName);

            // The chart is only created when there is data, so ProcessChart later skips drawing
            // for an empty list.
            if (listEmissionSearchData != null && listEmissionSearchData.Count > 0)
                _chart = GetContentChart(bondMapName, 5, 36);

            // The title goes to row 23 and data starts at row 26, which is also the first row the
            // cleanup step clears.
            ProcessHeaders(bondMapName, 1, 23);
            ProcessBondmapListEmissions(listEmissionSearchData, 1, 26);
            ProcessChart(listEmissionSearchData);

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление графика и данных по пользовательским картам рынка");
        }

        /// <summary>
        ///     Процесс создания заголовков столбцов и выпуска выбранной бумаги
        /// </summary>
        void ProcessHeaders(string bondMapName, int startColumn, int startRow)
        {
            // Titles are always taken in Russian, whatever the UI language, and titles[0] becomes
            // the prefix before the map name.
            var titles = Localization.LocalizationProvider.Translate(Name, Localization.ELanguage.Russian, "bondmap");

            var startColumnLetter = GetExcelColumnName(startColumn);
            // Spans four columns, so with startColumn 1 the merged title cell is A23:D23.
            var endColumnLetter = GetExcelColumnName(startColumn + 3);

            ExcelRange = ExcelSheet.Range[String.Format("{0}{1}", startColumnLetter, startRow), String.Format("{0}{1}", endColumnLetter, startRow)];
            ExcelRange.Merge();

            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = $"{titles[0]} {bondMapName}";
        }

        /// <summary>
        ///     Метод по записи в таблицу значений параметров инструментов, которые соответствуют критериям пользовательской
        ///     карты рынка
        /// </summary>
        void ProcessBondmapListEmissions(List<EmissionSearch> listEmissionSearchData, int startColumn, int startRow)
        {
            if (listEmissionSearchData == null || listEmissionSearchData.Count < 1)
            {
                Logger.Instance.Debug("Данные для обновления данных по бумагам для пользовательских карт рынка не найдены");
                return;
            }

            Logger.Instance.Debug("Данные для обновления данных по бумагам для пользовательских карт рынка найдены, обрабатываем");

            var columnDate = new SheetColumnSettings(new[] { EColumnFormattingType.Date, EColumnFormattingType.Center });
            var columnAutosizeRight = new SheetColumnSettings(new[] { EColumnFormattingType.AutoSize, EColumnFormattingType.Right });
            // An array of length one holds a single default enum value, so the ISIN column gets no
            // special formatting.
            var columnNoSettings = new SheetColumnSettings(new EColumnFormattingType[1]);
            var columnRight2 = new SheetColumnSettings(new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric }) { FixedNumericLength = 2 };
            var columnRight4 = new SheetColumnSettings(new[] { EColumnFormattingType.Right, EColumnFormattingType.Numeric }) { FixedNumericLength = 4 };

            var res = new List<Tuple<string, SheetColumnSettings>[]>();
            foreach (var bondmap in listEmissionSearchData)
            {
                // Converts the yield fraction to percent, e.g. 0.085 becomes 8.5; a missing value
                // stays null and is written as an empty cell value.
                var effectiveMap = bondmap.TradingsYieldEffect * 100;
                // Divides the duration by 365 to express it in years, e.g. 730 becomes 2; null
                // stays null.
                var duration = bondmap.TradingsDuration / 365;

                res.Add(new[]
                        {
                            new Tuple<string, SheetColumnSettings>(bondmap.Document, columnAutosizeRight),
                            new Tuple<string, SheetColumnSettings>(bondmap.ISINCode, columnNoSettings),
                            new Tuple<string, SheetColumnSettings>(bondmap.MaturityDate, columnDate),
                            new Tuple<string, SheetColumnSettings>(bondmap.OffertDate, columnDate),
                            new Tuple<string, SheetColumnSettings>(bondmap.TradingGroundName, columnAutosizeRight),
                            new Tuple<string, SheetColumnSettings>(bondmap.TradingsMaxdate, columnDate),
                            new Tuple<string, SheetColumnSettings>(bondmap.TradingsIndicativePrice?.ToString(), columnRight4),
                            new Tuple<string, SheetColumnSettings>(effectiveMap?.ToString(), columnRight2),
                            new Tuple<string, SheetColumnSettings>(duration?.ToString(), columnRight2)
                        });
            }

            // Every row uses the same settings objects, so the first row's settings describe all
            // columns; res is never empty here because of the early return.
            var listSheetsSettings = res[0].Select(c => c.Item2).ToList();
            SetFieldSettings(listSheetsSettings);
            UseFieldsForRows(startColumn, startRow, res);

            Logger.Instance.Debug("Поток закончил обновление данных по бумагам для пользовательских карт рынка");
        }

        #endregion

        #region Chart processing

        void ProcessChart(List<EmissionSearch> listEmissionSearchData)
        {
            // _chart is null when the list was empty, so no chart is drawn in that case.
            if (_chart == null || listEmissionSearchData.Count == 0)
            {
                Logger.Instance.Debug("График пуст или отсутствуют данные");
                return;
            }

            Logger.Instance.Debug("Строим график на основе полученных данных");

            // The chart is changed on the dispatcher's thread, not on the background task thread
            // that runs this method.
            _myDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => { SetContentChartData(); }));
        }
        /// <summary>
        ///     Инициализация параметров для серии
        /// </summary>
        protected override Series SetChartSeries()
        {
            var series = base.SetChartSeries();
            // Keeps the base series setup and only enlarges the point markers.
            series.MarkerSize = 6;

            return series;
        }

        #endregion        
    }
}
