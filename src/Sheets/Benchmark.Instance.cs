/*
 * Fills the benchmark worksheet with a yield curve: a merged header naming the benchmark and its
 * date, a two-column table of duration in years and yield from row 26, and a smooth scatter chart
 * drawn from columns A and B. Process stores the chart settings in shared base-class fields and
 * hands the work to a background task. ProcessTask then clears old rows, writes the header,
 * recreates the chart, fills the table and draws the series. The chart step reads the cells just
 * written, so the table must be filled before ProcessChart runs.
 */
#region using

using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класc листа "Бенчмарк"
    /// </summary>
    public sealed class Benchmarks : BondMapsBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public Benchmarks()
        {
            //создаем рабочий лист а также объекты для работы с графиком
            AddSheet("GalnerelBenchmark", true);
        }
        #region Public methods
        /// <summary>
        /// Основной метод обработки
        /// </summary>
        /// <param name="listBenchmarkValuesData">значения Бенчмарка</param>
        /// <param name="benchmarkName">название бенчмарка</param>
        /// <param name="benchmarkDate">дата расчета бенчмарка</param>
        public void Process(
            List<BenchmarkValue> listBenchmarkValuesData,
            string benchmarkName,
            string benchmarkDate
        )
        {
            //подготавливаем параметры обработки 
            //имя графика, убрать выбросы, без подписей
            ProcessBase("benchmark", true, false);
            #region Настройки графиков
            //указываем, что бы для графика брались значения колонки A 
            _chartColumnDataX = "A";
            //указываем, что бы для графика брались значения колонки B 
            _chartColumnDataY = "B";
            //имя рисуемой серии
            _chartSeriesName = LocalizationProvider.Translate(Name, "maturity", ELanguage.English);
            //тип рисуемого графика - точечный
            _chartType = XlChartType.xlXYScatterSmoothNoMarkers;
            //Цвет графика
            _chartColor = 16711680;
            #endregion

            //запускаем поток асинхронного обновления данных на листе
            Task.Run(() =>
            {
                // Process returns as soon as this task is queued, and nothing waits on it. The
                // chart fields assigned above are read later by the task, so they must be set
                // before Task.Run is called.
                ProcessTask
                (
                    listBenchmarkValuesData,
                    benchmarkName,
                    benchmarkDate
                );
            });
        }

        /// <summary>
        /// Обработка листа с бенчмарками по строкам ответа сервера
        /// </summary>
        /// <param name="listOfBenchmarkItems">строки значений бенчмарка</param>
        /// <param name="benchmarkName">название бенчмарка</param>
        /// <param name="benchmarkDate">дата расчета бенчмарка</param>
        public void ProcessBenchmarks(List<Dictionary<string, string>> listOfBenchmarkItems, string benchmarkName, string benchmarkDate)
        {
            Process(BenchmarkValue.Parse(listOfBenchmarkItems), benchmarkName, benchmarkDate);
        }
        #endregion
        #region Private properties
        /// <summary>
        /// Наименование листа
        /// </summary>
        protected override string Name => "BondMaps";
        /// <summary>
        /// ширины колонок на листе
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float> { 30, 20 };

        /// <summary>
        /// высота строк на листе
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>
        {
            30,//1. Заголовок окна в зеленом цвете
            15,//3. Адрес, контактная информация внизу шапки
            15,//4. Пустая строка
            15,//7. Заголовок секции "Уровни рынка по выпускам облигаций"
            15,//8 - строка шапки таблицы
            15,15,15,15,15,15,15,15,15,15,15,15,15,15,15,15
        };
        /// <summary>
        /// Массив ключей стоник для каждой колонки. 
        /// Соответствие элемента номеру по порядку будет указывать какая строка на какую колонку попадет
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new string[]
            { "duration_benchmark", "yield_benchmark" };
        /// <summary>
        /// Индекс строки, после которого начинаются данные
        /// </summary>
        protected override int SheetTitleRowIndex => 25;
        /// <summary>
        /// Блок заголовка контактной информации
        /// </summary>
        protected override Range HeaderContactBlock
        {
            // Reading this property has side effects: each get merges C1:D1 again and replaces the
            // shared ExcelRange field, so any range a caller held there is lost.
            get
            {
                //шапка для контактов
                ExcelRange = ExcelSheet.Range["C1", "D1"];
                //объединяем ячейки для оформления
                ExcelRange.Merge();
                return ExcelRange;
            }
        }
        /// <summary>
        /// Блок для заголовка с почтой
        /// </summary>
        protected override Range HeaderMailBlock => ExcelSheet.Range["E1"];
        #endregion

        #region Private methods

        /// <summary>
        /// Метод, выполняемый в потоке для обновления листа
        /// </summary>
        /// <param name="listBenchmarkValuesData">значения Бенчмарка</param>
        /// <param name="benchmarkName">название бенчмарка</param>
        /// <param name="benchmarkDate">дата расчета бенчмарка</param>
        private void ProcessTask
        (
            List<BenchmarkValue> listBenchmarkValuesData,
            string benchmarkName,
            string benchmarkDate
        )
        {
            // Runs on a thread-pool thread. The steps below must keep their order, because the
            // chart reads table cells that ProcessBenchmarkValues writes.
            Logger.Instance.Debug("Запущен поток для обновления графика и данных по бенчмарку");
            //очищаем лист рабочий от старых данных
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // The header rows up to SheetTitleRowIndex are kept and only older data rows are
                // cleared. For example, a used range of 2 columns and 40 rows
                // gives the address of column 2, row 40 as the far corner.
                var lastRangeLetter = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) +
                                      ExcelSheet.UsedRange.Rows.Count;
                // Data always starts one row under the title row, so cleaning begins at row 26.
                // With 25 or fewer used rows there is nothing below the title to clear.
                CleanRange("A"+ (SheetTitleRowIndex + 1), lastRangeLetter);
            }                

            //обновляем заголовки - название бенчмарка
            ProcessHeaders(benchmarkName, benchmarkDate, 1, 23);

            //очищаем график
            ClearChart(_chart, _chartName);

            // A chart is requested only when there is at least one value. The null check keeps a
            // missing list from reaching GetContentChart.
            if(listBenchmarkValuesData != null && listBenchmarkValuesData.Count > 0)
            {
                //инициализация графика
                //контентная часть содержит заголовки над графиком и под ним
                _chart = GetContentChart(benchmarkName, 5, 36);
            }

            //обновляем значения бенчмарков
            //данные выводятся в колонки A, B
            //строка старта заполнения 26, колонка 1
            ProcessBenchmarkValues(listBenchmarkValuesData, 


                1, 
                SheetTitleRowIndex+1);
            //отрисовываем график
            ProcessChart(listBenchmarkValuesData);
            //подготавливаем лист к печати
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление графика и данных по бенчмарку");
        }
        /// <summary>
        /// Определение заголовков для данных
        /// </summary>
        /// <param name="benchmarkName">имя бенчмарка</param>
        /// <param name="benchmarkDate">дата определения бенчмарка</param>
        /// <param name="startColumn">колонка старта</param>
        /// <param name="startRow">строка старта</param>
        private void ProcessHeaders(string benchmarkName,
            string benchmarkDate,
            int startColumn, int startRow)
        {
            // The "benchmark" key yields a list of translated strings, and only its first element
            // is used, as the prefix of the header text.
            var listColumnKeysTranslated =
                LocalizationProvider.Translate(Name, ELanguage.English, "benchmark");
            // Despite their names, firstRow and lastRow hold column names, which are joined with
            // startRow to form cell addresses.
            var firstRow = GetExcelColumnName(startColumn);
            // The header spans five columns: with startColumn 1 and startRow 23, it covers columns
            // 1 to 5 of row 23. These are merged into one cell reading the prefix, the benchmark
            // name and the date in parentheses.
            var lastRow = GetExcelColumnName(startColumn + 4);
            //определяем ячейку для заголовка
            ExcelRange =
                ExcelSheet.Range[string.Format("{0}{1}", firstRow, startRow), string.Format("{0}{1}", lastRow, startRow)];
            //объединяем ячейки для шапки
            ExcelRange.Merge();
            //определяем стиль для заголовка
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            //в шапку пишем название и дату бенчмарка
            ExcelRange.Value2 = listColumnKeysTranslated[0] + " " + benchmarkName + " (" +
                                benchmarkDate + ")";
        }
        /// <summary>
        /// Заполнение данных по бенчмарку
        /// </summary>
        /// <param name="listBenchmarkValuesData">значения бенчмарка</param>
        /// <param name="startColumn">колонка старта</param>
        /// <param name="startRow">строка старта</param>
        private void ProcessBenchmarkValues(List<BenchmarkValue> listBenchmarkValuesData,
            int startColumn,
            int startRow)
        {
            //если есть данные для заполнения
            if (listBenchmarkValuesData == null || listBenchmarkValuesData.Count == 0)
            {
                // A null or empty list writes nothing here, and the old rows were already cleared
                // in ProcessTask, so the table stays empty.
                Logger.Instance.Debug("Данные для обновления значений бенчмарка не найдены");
            }
            else
            {
                Logger.Instance.Debug("Данные для обновления значений бенчмарка найдены, обрабатываем");

                // Duration cells are numeric with one fixed decimal place.
                var durationColumnSettings = new SheetColumnSettings(
                    EColumnFormattingType.AutoSize,
                    EColumnFormattingType.Numeric)
                {
                    FixedNumericLength = 1
                };

                // Yield cells are numeric with two fixed decimal places. Both settings objects are
                // shared by every row.
                var yieldColumnSettings = new SheetColumnSettings
                    (
                        EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric)
                {
                    FixedNumericLength = 2
                };

                //создаем структуру по образцу ListString, но с крсивыми настройками для ячеек 
                var groupsList = new List<Tuple<string, SheetColumnSettings>[]>();
                // Each value becomes one row of two cells, duration then yield, in the same order
                // as ArraySheetTitlesKeys and ListColumnsWidth.
                foreach (var groupString in listBenchmarkValuesData)
                {
                    // Duration is divided by 365 to give years, and a missing duration counts as
                    // 0. So a Duration of 730 shows 2, and one with no duration shows 0. A missing
                    // yield leaves a null string for its cell.
                    groupsList.Add(
                        new[]
                        {
                            new Tuple<string, SheetColumnSettings>(((groupString.Duration ?? 0)/365).ToString(),
                                durationColumnSettings),
                            new Tuple<string, SheetColumnSettings>(groupString.Value?.ToString(),
                                yieldColumnSettings),
                        }
                    );
                }

                // Every row uses the same two settings objects, so the first row stands for all
                // columns. The list is non-empty in this branch, so index 0 exists.
                var columnsSettings = groupsList[0].Select(c => c.Item2).ToList();


                //задаем настройки полям
                SetFieldSettings(columnsSettings);

                //заполняем таблицу данными
                UseFieldsForRows(startColumn, startRow, groupsList, false);

                Logger.Instance.Debug("Поток закончил обновление значений бенчмарка");
            }


        }

        /// <summary>
        /// отрисовка графика по данным
        /// </summary>
        /// <param name="listBenchmarkValuesData">массив значений бенчмарка</param>
        private void ProcessChart(List<BenchmarkValue> listBenchmarkValuesData)
        {

            // Drawing needs both a chart object and at least one value; otherwise the method only
            // logs and returns.
            if (_chart == null || listBenchmarkValuesData == null || listBenchmarkValuesData.Count == 0)
            {
                //ничего не делаем
                Logger.Instance.Debug("График пуст или отсутствуют данные");
                return;
            }

            Logger.Instance.Debug("Строим график на основе полученных данных");


            //используем тот же метод построения данных, что и для обычных карт, но строим их на листе бенчмарков
            //Invoke - для того, чтобы графики выходили на том же потоке диспатчера
            _myDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                // This class does not override SetContentChartData, so the base class version
                // runs, with the SetChartSeries override below supplying its series.
                SetContentChartData();
            }));

        }

        /// <summary>
        /// Creates a new empty series on the current chart and colours its line with the
        /// _chartColor set in Process. It relies on _chart being non-null, which ProcessChart
        /// checks before the dispatcher call. No marker style is set, in keeping with the
        /// smooth-line chart type chosen in Process.
        /// </summary>
        protected override Series SetChartSeries()
        {
            //создаем новую серию данных графика
            var series = _chart.SeriesCollection(Type.Missing).NewSeries();
            //указываем цвет для линии, чтобы была заметной
            series.Format.Line.ForeColor.RGB = _chartColor;

            return series;
        }

        #endregion

    }
}
