/*
 * Fills the market map worksheet with a table of bond issues from row 26 and a scatter chart of
 * yield against duration. Process stores the chart options and column letters in shared base-class
 * fields and starts a background task. That task clears old rows, recreates the chart, writes a
 * merged header, builds one table row per issue and plots two series from the cells it wrote.
 * Issues whose yield type is "Coupon" are left out. A row's yield type also decides whether its
 * yield goes to the plain column or the offer column, and so which series shows it.
 */
#region using

using Microsoft.Office.Interop.Excel;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класc листа "Карты рынка"
    /// </summary>
    public sealed class BondMaps : BondMapsBase
    {
        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public BondMaps()
        {
            //создаем рабочий лист а также объекты для работы с графиком
            AddSheet("GalnerelMap", true);
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Основной метод обработки
        /// </summary>
        /// <param name="listBondmapListEmissionsData">списка выпусков, вошедших в карту рынка</param>
        /// <param name="bondMapName">название карты</param>
        /// <param name="chartName">название графика</param>
        /// <param name="isRemoveOutliers">признак "убрать выбросы на графике"</param>
        /// <param name="isShowLabels">признак "показать подписи на графике"</param>
        public void Process
        (
            List<BondmapListEmission> listBondmapListEmissionsData,
            string bondMapName,
            string chartName,
            bool isRemoveOutliers,
            bool isShowLabels
        )
        {
            //подготавливаем параметры обработки 
            ProcessBase(chartName, isRemoveOutliers, isShowLabels);
            #region Настройки графиков

            //указываем, что бы для графика брались значения колонки M 
            _chartColumnDataX = "M";
            //указываем, что бы для графика брались значения колонки I 
            _chartColumnDataY = "I";

            //Колонка для комментариев
            _chartColumnComments = "A";
            //имя рисуемой серии
            _chartSeriesName = LocalizationProvider.Translate(Name, "maturity", ELanguage.English);

            #endregion
            //запускаем поток асинхронного обновления данных на листе
            Task.Run(() =>
            {
                ProcessTask
                (
                    listBondmapListEmissionsData,
                    bondMapName
                );
            });
        }
        #endregion
        #region Private properties
        /// <summary>
        /// ширины колонок на листе
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float>
        {
            30, 20, 15, 15, 20, 15, 15, 15, 15, 15, 15, -1, 15, 15
        };
        /// <summary>
        /// Массив ключей стоник для каждой колонки. 
        /// Соответствие элемента номеру по порядку будет указывать какая строка на какую колонку попадет
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "issue",
            "isin",
            "maturity",
            "put_call",
            "stock_exchange",
            "date",
            "indicative_price",
            "indicative_price_type",
            "ytm_effective",
            "ytm_effective_offert",
            "indicative_yield_type",
            "aci",
            "duration",
            "dur_to"
        };

        #endregion
        #region Private methods
        /// <summary>
        /// метод обработки, запускаемый в потоке
        /// </summary>
        /// <param name="listBondmapListEmissionsData">списка выпусков, вошедших в карту рынка</param>
        /// <param name="bondMapName">название карты</param>
        private void ProcessTask
        (
            List<BondmapListEmission> listBondmapListEmissionsData,
            string bondMapName
        )
        {
            // The table must be written before ProcessChart, because both chart series read the
            // cells filled by ProcessBondmapListEmissions.
            Logger.Instance.Debug("Запущен поток для обновления графика и данных по картам рынка");
            //очищаем лист рабочий от старых данных
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // For example, a used range of 14 columns and 60 rows gives the address of column
                // 14, row 60 as the far corner of the area to clean.
                var lastRangeLetter = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) +
                                   ExcelSheet.UsedRange.Rows.Count;
                // A26 is the first data row passed to ProcessBondmapListEmissions below. Rows 1 to
                // 25, including the header at row 23, are kept.
                CleanRange("A26", lastRangeLetter);
            }

            //очищаем график
            ClearChart(_chart, _chartName);

            //если были найдены данные выпусков
            if ((listBondmapListEmissionsData?.Count ?? 0) > 0)
            {
                //инициализация графика
                //контентная часть содержит заголовки над графиком и под ним
                _chart = GetContentChart(bondMapName, 5, 36);
            }

            //обновляем значения шапки таблицы
            ProcessHeaders(bondMapName,
                1, 23);

            //обновляем таблицу выпусков
            ProcessBondmapListEmissions(listBondmapListEmissionsData,
                1, 26);

            //отрисовываем график
            ProcessChart(listBondmapListEmissionsData);

            //подготавливаем лист к печати
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление графика и данных по картам рынка");
        }

        /// <summary>
        /// Определение заголовков для данных
        /// </summary>
        /// <param name="bondMapName">имя карты рынка</param>
        /// <param name="startColumn">колонка старта</param>
        /// <param name="startRow">строка старта</param>
        private void ProcessHeaders(string bondMapName, int startColumn, int startRow)
        {
            // Only the first string of the translated "bondmap" list is used, as the prefix before
            // the map name.
            var listColumnKeysTranslated =
                LocalizationProvider.Translate(Name, ELanguage.English, "bondmap");
            //определяем верхнюю левую ячейку диапазона
            var firstRow = GetExcelColumnName(startColumn);
            // firstRow and lastRow hold column names. Adding 3 makes the header span four columns,
            // so with 1 and 23 the merged header covers columns 1 to 4 of row 23.
            var lastRow = GetExcelColumnName(startColumn + 3);
            //определяем ячейку для заголовка
            ExcelRange =
                ExcelSheet.Range[$"{firstRow}{startRow}", $"{lastRow}{startRow}"];
            //объединяем ячейки для шапки
            ExcelRange.Merge();
            //определяем стиль для заголовка
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            //пишем название карты в шапку
            ExcelRange.Value2 = listColumnKeysTranslated[0] + " " + bondMapName;
        }
        /// <summary>
        /// Заполнение списка выпусков, вошедших в карту
        /// </summary>
        /// <param name="listBondmapListEmissionsData">списка выпусков, вошедших в карту рынка</param>
        /// <param name="startColumn">колонка старта поступления данных</param>
        /// <param name="startRow">строка старта поступления данных</param>
        private void ProcessBondmapListEmissions
            (
                List<BondmapListEmission> listBondmapListEmissionsData,
                int startColumn,
                int startRow
            )
        {
            //если есть данные для заполнения
            if ((listBondmapListEmissionsData?.Count ?? 0) < 1)
            {
                // A null or empty list leaves the table empty, since the cleanup in ProcessTask
                // has already removed the old rows.
                Logger.Instance.Debug("Данные для обновления данных по бумагам для карт рынка не найдены");
                return;
            }

            Logger.Instance.Debug("Данные для обновления данных по бумагам для карт рынка найдены, обрабатываем");


            //подготавливаем параметры для типов данных колонок
            //Дата выводится в стиле Дата, по центру
            var dateColumnSettings = new SheetColumnSettings(
                EColumnFormattingType.Date,
                EColumnFormattingType.Center);
            //колонка по правому краю автоматической длины
            var leftAligmentColumnSettings =
                new SheetColumnSettings(
                    EColumnFormattingType.AutoSize,
                    EColumnFormattingType.Right);
            //задаем параметры колонки ISIN по умолчанию
            var isinColumnSettings = new SheetColumnSettings(default(EColumnFormattingType));
            //Явная форматированная длина атрибута - 1 знак после запятой
            var floatColumnSettingsFixed1 = new SheetColumnSettings(
                    EColumnFormattingType.Right,
                    EColumnFormattingType.Numeric)
            { FixedNumericLength = 1 };
            //Явная форматированная длина атрибута - 2 знака после запятой
            var floatColumnSettingsFixed2 = new SheetColumnSettings(
                    EColumnFormattingType.Right,
                    EColumnFormattingType.Numeric)
            { FixedNumericLength = 2 };
            //Явная форматированная длина атрибута - 4 знака после запятой
            var floatColumnSettingsFixed4 = new SheetColumnSettings(
                     EColumnFormattingType.Right,
                     EColumnFormattingType.Numeric)
            { FixedNumericLength = 4 };
            //НКД колонка
            var nkdFloatColumnSettings = new SheetColumnSettings(
                    EColumnFormattingType.Right,
                    EColumnFormattingType.Numeric)
            { MinimumNumericLength = 2 };

            //запускаем заполнение данных из структуры
            //выводим все, кроме тех, у которых Тип доходности = "Купон" 
            var listBondmapListEmission =
                listBondmapListEmissionsData.Where(c => c.IndicativeYieldType != "Coupon");

            //создаем структуру по образцу ListString, но с крсивыми настройками для ячеек 
            var groupsList = new List<Tuple<string, SheetColumnSettings>[]>();
            // The Where filter above runs here, as rows are enumerated, so "Coupon" issues never
            // reach groupsList. Each remaining issue becomes one row of fourteen cells in the
            // order of ArraySheetTitlesKeys.
            foreach (var emission in listBondmapListEmission)
            {
                groupsList.Add(
                    new[]
                    {
                        new Tuple<string, SheetColumnSettings>(emission.Document, leftAligmentColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.ISINCode, isinColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.MaturityDate, dateColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.OffertDate, dateColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.TradingGroundName,
                            leftAligmentColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.Date, dateColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.IndicativePrice?.ToString(),
                            floatColumnSettingsFixed4),
                        new Tuple<string, SheetColumnSettings>(emission.IndicativePriceType,
                            isinColumnSettings),
                        //доходность выводится в колонку
                        //("Offer", "Put/Call"): ytm_effective_offert 
                        //остальные типы: ytm_effective
                        new Tuple<string, SheetColumnSettings>(
                            (emission.IndicativeYieldType == "Offer"||
                             emission.IndicativeYieldType == "Put/Call") ?
                                null :
                                (emission.IndicativeYield*100)?.ToString(),
                            floatColumnSettingsFixed2),
                        new Tuple<string, SheetColumnSettings>(
                            (emission.IndicativeYieldType == "Offer"||
                             emission.IndicativeYieldType == "Put/Call") ?
                                (emission.IndicativeYield*100)?.ToString() :
                                null,
                            floatColumnSettingsFixed4),
                        new Tuple<string, SheetColumnSettings>(emission.IndicativeYieldType,
                            isinColumnSettings),
                        new Tuple<string, SheetColumnSettings>(emission.Nkd?.ToString(),
                            nkdFloatColumnSettings),
                        new Tuple<string, SheetColumnSettings>((emission.Dur/365)?.ToString(),
                            floatColumnSettingsFixed1),
                        new Tuple<string, SheetColumnSettings>((emission.DurTo/365)?.ToString(),
                            floatColumnSettingsFixed1)
                    }
                );
            }

            //после отбора может не остаться выпусков
            if (groupsList.Count == 0)
            {
                // groupsList[0] below needs at least one row, so this return also guards that
                // read.
                Logger.Instance.Debug("Данные для обновления данных по бумагам для карт рынка не найдены");
                return;
            }

            // Rows share their settings objects, so the first row's fourteen settings describe
            // every column.
            var columnsSettings = groupsList[0].Select(c => c.Item2).ToList();


            //задаем настройки полям
            SetFieldSettings(columnsSettings);

            //заполняем таблицу данными
            UseFieldsForRows(startColumn, startRow, groupsList, false);

            Logger.Instance.Debug("Поток закончил обновление данных по бумагам для карт рынка");
        }
        /// <summary>
        /// отрисовка графика по данным
        /// </summary>
        /// <param name="listBondmapListEmissionsData">массив выпусков</param>
        private void ProcessChart(List<BondmapListEmission> listBondmapListEmissionsData)
        {
            // The check uses the unfiltered list. A map made only of "Coupon" issues therefore
            // still reaches SetContentChartData, even though no table rows were written.
            if (_chart == null || listBondmapListEmissionsData.Count == 0)
            {
                //ничего не делаем
                Logger.Instance.Debug("График пуст или отсутствуют данные");
                return;
            }

            Logger.Instance.Debug("Строим график на основе полученных данных");

            //Invoke - для того, чтобы графики выходили на том же потоке диспатчера
            _myDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                SetContentChartData();
            }));

        }
        /// <summary>
        /// Обновление графика
        /// </summary>
        protected override void SetContentChartData()
        {
            // Every range below spans this same row interval, so all series get the same number of
            // points.
            int firstRowDataIndex = GetFirstDataRow();
            int lastRowDataIndex = GetLastRow();

            //значения X и Y для отрисовки на графике
            string chartColumnDataX = _chartColumnDataX;
            string chartColumnDataY = _chartColumnDataY;

            // The names run against their content: chartRangeValues holds the X column (M,
            // duration), and chartRangeXValues holds the Y column (I, ytm_effective).
            Range chartRangeValues = ExcelSheet.Range[
                $"{chartColumnDataX}{firstRowDataIndex}", $"{chartColumnDataX}{lastRowDataIndex}"];
            Range chartRangeXValues = ExcelSheet.Range[
                $"{chartColumnDataY}{firstRowDataIndex}", $"{chartColumnDataY}{lastRowDataIndex}"];


            Series series = SetChartSeries();
            series.Values = chartRangeXValues;
            series.XValues = chartRangeValues;
            series.Select();

            //добавляем подписи на графике, если указано
            if (_isShowLabels == true)
            {
                // Labels come from column A, the issue name, and are attached with the X range and
                // the value 15. Only the main series gets labels.
                Range chartRangeLabels = ExcelSheet.Range[
                    $"{_chartColumnComments}{firstRowDataIndex}",
                    $"{_chartColumnComments}{lastRowDataIndex}"];
                ShowLabelsOnChart(
                    series,
                    chartRangeValues,
                    chartRangeLabels,
                    15);
            }
            
            //значения для серии выпусков с офертой и колл-опционом
            Series series1 = _chart.SeriesCollection(Type.Missing).NewSeries();
            series1.Values = ExcelSheet.Range[$"J{firstRowDataIndex}", $"J{lastRowDataIndex}"];
            series1.XValues = ExcelSheet.Range[$"N{firstRowDataIndex}", $"N{lastRowDataIndex}"];
            // Named from the "put_call" localization key, while the main series uses "maturity".
            series1.Name = LocalizationProvider.Translate(Name, "put_call", ELanguage.English);
            // Triangles here and squares in the main series let the two groups be told apart. Both
            // marker colours come from _chartColor.
            series1.MarkerStyle = XlMarkerStyle.xlMarkerStyleTriangle;
            series1.MarkerBackgroundColor = _chartColor;
            series1.MarkerForegroundColor = _chartColor;
            series1.Select();
            //устанавливаем значения для осей
            SetChartAxis(
                $"{chartColumnDataX}{firstRowDataIndex}",
                $"N{lastRowDataIndex}",
                $"{chartColumnDataY}{firstRowDataIndex}",
                $"J{lastRowDataIndex}");
        }

        /// <summary>
        /// Takes the series created by the base class and marks its points with squares.
        /// SetContentChartData calls it to get the main series before assigning its ranges.
        /// </summary>
        protected override Series SetChartSeries()
        {
            var series = base.SetChartSeries();
            //обозначаем точки на графике для нормальных выпусков квадратиком
            series.MarkerStyle = XlMarkerStyle.xlMarkerStyleSquare;
            return series;
        }
        #endregion

    }
}
