/*
 * Builds a bond-map sheet and an XY scatter chart of yield against duration from a list of string
 * dictionaries, one dictionary per bond. ProcessTask writes a header, removes the previous chart,
 * and creates a new one only when there is data. It then sorts the items and writes one row per
 * item through the base pagination helpers, starting at row 26. While writing, it records for each
 * currency the first and last sheet rows that hold maturity-type yields and offer-type yields.
 * Those row ranges are passed to SetContentChartData, which adds one series per range, scales the
 * axes and places the legend labels. The chart created by GetContentChart is kept in the shared
 * _chart field between these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes.Main;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс для создания отчета данных из результатов запроса "Список списков"
    /// </summary>
    public sealed class WatchlistBondMap : BondMapsBase
    {

        /// <summary>
        /// Массив цветов, в котором записаны основные цвета для отображения графика
        /// </summary>
        private int[] _chartColors =
        {
            255, 16711680, 32768, 39423, 16711935,
            16763904, 52479, 10066329
        };

        /// <summary>
        /// Конструктор класса
        /// Запускает создание и заполнение страницы словарём.
        /// </summary>
        public WatchlistBondMap()
        {
            // Loads translations under the "BondMaps" key; every GetTranslation call in this class
            // reads from it.
            _i18NDictionary = new Dictionary("BondMaps");

            AddSheet("GalnerelWatchlistMap", true);
        }

        /// <summary>
        /// Свойство получения и установки ширины столбцов ячеек
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>
        {
            12.86f, //A
            31.29f, //B
            22.14f, //C
            10.57f, //D
            11.57f, //E
            17.43f, //F
            13.71f, //G
            12.86f, //H
            12.86f, //I
            12.57f, //J
            11.86f, //K
            00.00f, //L
            11.86f, //M
            11.86f, //N
            11.86f, //O
        };

        /// <summary>
        /// Cвойство, в котором задаем профиль высоты строки
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30.0f, 15.0f, 15.0f, 15.0f, 36.0f };
        /// <summary>
        /// Определяем, какие столбцы какого формата будут создавать в таблице
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "currency",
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
            "dur_to",
        };

        /// <summary>
        /// Поток обработки данных, полученных после отправки запроса
        /// </summary>
        protected override void ProcessTask(List<Dictionary<string, string>> listOfBondmapEmissionsItems, string bondMapName, string chartName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по картам рынка");

            // The header occupies the merged cells A23:D23, above the data block that pagination
            // starts at row 26.
            ExcelRange = ((_Worksheet)ExcelSheet)["A23", "D23"];
            ExcelRange.Merge(Type.Missing);
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // The header text is the translated "bondmap" word followed by the map name passed in.
            ExcelRange.Value2 = $"{_i18NDictionary.GetTranslation("bondmap")} {bondMapName}";

            // The old chart is cleared first, so a refresh replaces the chart rather than adding a
            // second one.
            ClearChart(_chart, chartName);

            // A new chart is built only for non-empty input; with null or empty input no chart is
            // created and the charting block below is skipped.
            if (listOfBondmapEmissionsItems != null && listOfBondmapEmissionsItems.Count > 0)
                _chart = GetContentChart(bondMapName, chartName);

            // Each key's position sets its column: index i goes to column i+1. For example,
            // clear_yield (index 9) lands in J, offer_yield (10) in K, dur (13) in N and dur_to
            // (14) in O. Those four columns are the ones the chart reads.
            List<string> checkingValues = new List<string>
            {
                "currency_name", //Валюта
                "document", //Выпуск
                "isin_code", //ISIN
                "maturity_date", //Дата погашения
                "offert_date", //Дата оферты
                "trading_ground_name", //Биржа 
                "date", //Дата цены
                "indicative_price", //Цена
                "indicative_price_type", //Тип цены
                "clear_yield", // Доходность к погашению
                "offer_yield", //Доходность к оферте
                "indicative_yield_type", // тип доходности
                "nkd", //НКД
                "dur", //Дюрация
                "dur_to" //Дюрация до оферты
            };

            // These registrations must come before the row loop, because
            // IsExistsFormattingInColumn decides from them whether a value is converted as a
            // number or as a date.
            SetFormattingForColumns(ColumnFormattingType.AutoSize, new List<string> { "B", "F" });
            SetFormattingForColumns(ColumnFormattingType.Center, new List<string> { "A", "D", "E", "G", "I", "L" });
            SetFormattingForColumns(ColumnFormattingType.Date, new List<string> { "D", "E", "G" });
            SetFormattingForColumns(ColumnFormattingType.Numeric, new List<string> { "H", "J", "K", "M", "N", "O" });
            // H, J, K, N and O get a fixed numeric length, and M gets a minimum length below. The
            // per-column numbers are passed to the base helpers as given.
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength,
                new Dictionary<string, int> { { "H", 4 }, { "J", 2 }, { "K", 4 }, { "N", 1 }, { "O", 1 } });
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength,
                new Dictionary<string, int> { { "M", 2 } });

            if (listOfBondmapEmissionsItems != null && listOfBondmapEmissionsItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления карт рынка найдены, обрабатываем");

                // Each styled row spans checkingValues.Count + 1 = 16 columns, starting at row 26,
                // column 1.
                PaginationInitialize(
                    count: listOfBondmapEmissionsItems.Count,
                    firstRow: 26,
                    firstColumn: 1,
                    stylingColumns: checkingValues.Count + 1,
                    styleScope: 100
                );
                // Rows written by a previous run are cleaned before any new row is written.
                PaginationCleanWorkspace();

                List<Dictionary<string, string>> emissionCharts = new List<Dictionary<string, string>>();
                // Zero means "no row yet" for a range; data starts at row 26, so 0 never names a
                // real row.
                int clearStartRow = 0, clearLastRow = 0, offerStartRow = 0, offerLastRow = 0;

                // Every item must contain currency_name, indicative_yield_type and document, or
                // the sort throws KeyNotFoundException. Sorting keeps each currency contiguous, so
                // one start/last pair per currency is enough. Within a currency, the yield types
                // sort as Clearance, Coupon, Maturity, Offer, Put/Call.
                foreach (var ar in listOfBondmapEmissionsItems
                    .OrderBy(x => x["currency_name"])
                    .ThenBy(y => y["indicative_yield_type"])
                    .ThenBy(z => z["document"]))
                {
                    // The chartName parameter is reused here as the name of the current currency
                    // group. When the currency changes, the ranges collected so far are saved and
                    // then reset.
                    if (chartName != ar["currency_name"])
                    {
                        // On the first item, the incoming chart name usually differs from the
                        // currency, so an all-zero entry may be saved. SetContentChartData filters
                        // that entry out, because both of its start rows are "0".
                        if (chartName != string.Empty)
                            emissionCharts.Add(new Dictionary<string, string>
                            {
                                { "chart_name", chartName },
                                { "clear_startRow", clearStartRow.ToString() },
                                { "clear_lastRow", clearLastRow.ToString() },
                                { "offer_startRow", offerStartRow.ToString() },
                                { "offer_lastRow", offerLastRow.ToString() },
                            });
                        chartName = ar["currency_name"];

                        clearStartRow = 0;
                        clearLastRow = 0;
                        offerStartRow = 0;
                        offerLastRow = 0;
                    }

                    // columnNumber is zero-based and restarts for every item.
                    int columnNumber = 0;
                    string type = string.Empty;
                    if (ar.ContainsKey("indicative_yield_type"))
                    {
                        type = ar["indicative_yield_type"];
                        // Coupon items get no cell values and count toward neither range; the item
                        // is only skipped in the pagination.
                        if (type == "Coupon")
                        {
                            PaginationSkipItem();
                            continue;
                        }
                        if (type == "Clearance" || type == "Maturity")
                        {
                            // The yield is copied into clear_yield so it lands in column J. This
                            // writes into the caller's dictionary and needs the indicative_yield
                            // key.
                            ar["clear_yield"] = ar["indicative_yield"];
                            // The row number is read before PaginationNextItem advances. Rows 26,
                            // 27 and 28 therefore give start 26 and last 28.
                            if (clearStartRow == 0)
                            {
                                clearStartRow = PaginationGetCurrentRowNumber();
                                clearLastRow = clearStartRow;
                            }
                            else
                            {
                                clearLastRow = PaginationGetCurrentRowNumber();
                            }
                        }
                        // Offer and Put/Call yields go to offer_yield (column K) and build the
                        // second range in the same way.
                        if (type == "Offer" || type == "Put/Call")
                        {
                            ar["offer_yield"] = ar["indicative_yield"];
                            if (offerStartRow == 0)
                            {
                                offerStartRow = PaginationGetCurrentRowNumber();
                                offerLastRow = offerStartRow;
                            }
                            else
                            {
                                offerLastRow = PaginationGetCurrentRowNumber();
                            }
                        }
                    }

                    foreach (string checkingValue in checkingValues)
                    {
                        string columnName = GetExcelColumnName(columnNumber + 1);

                        // Every key in the list is non-empty, so each cell is first blanked. A
                        // column whose key is missing, empty or "0" stays blank.
                        if (checkingValue != string.Empty)
                            PaginationSetValueForColumn(columnNumber, "");

                        if (ar.ContainsKey(checkingValue))
                        {
                            var val = ar[checkingValue];
                            // A value of "0" is treated as missing, so a zero price, yield or
                            // duration leaves its cell empty.
                            if (string.IsNullOrEmpty(val) || val == "0" || val == null)
                            {
                                columnNumber++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnName))
                            {
                                // Durations are divided by 365, so 730 becomes 2. A value that
                                // fails to parse becomes "0".
                                if (checkingValue == "dur" || checkingValue == "dur_to")
                                    val = Utils.TryConvertToDouble(val, out var valDouble) ? (valDouble / 365).ToString() : "0";
                                // Yields are multiplied by 100, so 0.25 becomes 25. A value that
                                // fails to parse becomes "0".
                                if (checkingValue == "clear_yield" || checkingValue == "offer_yield")
                                    val = Utils.TryConvertToDouble(val, out var valDouble) ? (valDouble * 100).ToString() : "0";
                                val = Utils.ToDoubleString(val);
                            }
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnName))
                            {
                                // Date columns D, E and G hold Unix timestamps, which are
                                // rewritten through the helper.
                                val = Utils.UnixTimeStampToMySqlFormat(val);
                            }

                            PaginationSetValueForColumn(columnNumber, val);
                        }

                        columnNumber++;
                    }
                    // The row is styled and then the pagination advances to the next row.
                    PaginationAddStyleForRow(0);
                    PaginationNextItem(false);
                }
                // The last currency group is saved after the loop, because no later currency
                // change triggers it. If every item of that group was Coupon, its entry stays
                // all-zero and is filtered out later.
                emissionCharts.Add(new Dictionary<string, string>
                {
                    { "chart_name", chartName },
                    { "clear_startRow", clearStartRow.ToString() },
                    { "clear_lastRow", clearLastRow.ToString() },
                    { "offer_startRow", offerStartRow.ToString() },
                    { "offer_lastRow", offerLastRow.ToString() },
                });

                // Styles and formatting are applied once, after all rows are written.
                PaginationApplyStyles();
                PaginationApplyFormatting();

                if (_chart != null)
                {
                    Logger.Instance.Debug("Строим график на основе полученных данных");

                    //Задаем для элемента графика данные из результирующего массива
                    _myDispatcher.Invoke(() =>
                    {
                        // The series are built only after every row is on the sheet, because they
                        // point at cell ranges rather than copying values.
                        SetContentChartData(_chart, emissionCharts, _isRemoveOutliers, _isShowLabels);
                    });
                }
            }

            // This also runs when there was no data, so the sheet is finalised either way.
            PrepareSheetAfterLoading(); // убираем старые данные и скрываем редактируемые ячейки
            Logger.Instance.Debug("Поток закончил обновление данных по картам рынка");
        }

        /// <summary>
        /// Adds the series for each currency group, then scales the axes and draws a hand-made
        /// legend for the two marker shapes.
        /// </summary>
        private void SetContentChartData(Microsoft.Office.Tools.Excel.Chart chart, List<Dictionary<string, string>> emissionCharts, bool isRemoveOutliers, bool isShowLabels)
        {
            // These bounds cover all data rows; they are used only for axis scaling over J:K and
            // N:O.
            int firstRow = GetFirstDataRow();
            int lastRow = GetLastRow();

            SeriesCollection seriesCollection = (SeriesCollection)chart.SeriesCollection(Type.Missing);

            // Groups with neither range are dropped, such as the placeholder entry saved at the
            // start of ProcessTask.
            List<Dictionary<string, string>> emissions = emissionCharts
                .Where(c => c["clear_startRow"] != "0" || c["offer_startRow"] != "0")
                .ToList();

            int colorIterator = 0;
            // Label font size shrinks as groups grow: 1 group gives 15, 2 give 10, and 3 give
            // floor(20/3) = 6.
            int chartFontSize = emissions.Count > 1
                ? (int)Math.Floor((double)(20f / emissions.Count)) : 15;

            foreach (var emission in emissions)
            {
                string clearStartRow = emission["clear_startRow"];
                string clearLastRow = emission["clear_lastRow"];
                string offerStartRow = emission["offer_startRow"];
                string offerLastRow = emission["offer_lastRow"];

                // Maturity series plot column J (yield) against column N (duration) with square
                // markers; labels come from the issue names in column B.
                if (clearStartRow != "0" && clearLastRow != "0")
                {
                    Range valuesRange = ((_Worksheet)ExcelSheet)[$"J{clearStartRow}", $"J{clearLastRow}"];
                    Range axisXValuesRange = ((_Worksheet)ExcelSheet)[$"N{clearStartRow}", $"N{clearLastRow}"];

                    Series series = seriesCollection.NewSeries();
                    series.Values = valuesRange;
                    series.XValues = axisXValuesRange;
                    series.Name = emission["chart_name"];

                    series.MarkerStyle = XlMarkerStyle.xlMarkerStyleSquare;
                    // Both series of a group use the same colour index, so a currency keeps one
                    // colour for its maturity and offer points.
                    series.MarkerBackgroundColor = _chartColors[colorIterator];
                    series.MarkerForegroundColor = _chartColors[colorIterator];

                    series.HasLeaderLines = true;
                    series.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
                    series.LeaderLines.Border.Color = _chartLeaderLinesColor;
                    series.Select();

                    if (isShowLabels)
                    {
                        Range labelsRange = ((_Worksheet)ExcelSheet)[$"B{clearStartRow}", $"B{clearLastRow}"];
                        ShowLabelsOnChart(series, axisXValuesRange, labelsRange, chartFontSize);
                    }
                }
                // Offer series plot column K against column O with triangle markers.
                if (offerStartRow != "0" && offerLastRow != "0")
                {
                    Range valuesRange = ((_Worksheet)ExcelSheet)[$"K{offerStartRow}", $"K{offerLastRow}"];
                    Range axisXValuesRange = ((_Worksheet)ExcelSheet)[$"O{offerStartRow}", $"O{offerLastRow}"];

                    Series series = seriesCollection.NewSeries();
                    series.Values = valuesRange;
                    series.XValues = axisXValuesRange;
                    series.Name = emission["chart_name"];

                    series.MarkerStyle = XlMarkerStyle.xlMarkerStyleTriangle;
                    series.MarkerBackgroundColor = _chartColors[colorIterator];
                    series.MarkerForegroundColor = _chartColors[colorIterator];

                    series.HasLeaderLines = true;
                    series.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
                    series.LeaderLines.Border.Color = _chartLeaderLinesColor;
                    series.Select();

                    if (isShowLabels)
                    {
                        Range labelsRange = ((_Worksheet)ExcelSheet)[$"B{offerStartRow}", $"B{offerLastRow}"];
                        ShowLabelsOnChart(series, axisXValuesRange, labelsRange, chartFontSize);
                    }
                }

                // The check uses the value before the increment, so after index 7 the index
                // returns to 0 and the eight colours cycle. The ninth group reuses the first
                // colour.
                if (colorIterator++ == 7)
                    colorIterator = 0;
            }
            ((Microsoft.Office.Interop.Excel._Worksheet)ExcelSheet).Range["A1", System.Type.Missing].Select();

            // The Y axis is scaled from both yield columns together. A COMException is only
            // logged, and the chart keeps Excel's default scale.
            try
            {
                SetChartYAxis(
                    chart: chart,
                    range: ((_Worksheet)ExcelSheet)[$"J{firstRow}", $"K{lastRow}"],
                    isRemoveOutliers: isRemoveOutliers
                );
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [J{firstRow} ; K{lastRow}]");
            }
            // The X axis is scaled from both duration columns; a failure is handled the same way.
            try
            {
                SetChartXAxis(
                    chart: chart,
                    range: ((_Worksheet)ExcelSheet)[$"N{firstRow}", $"O{lastRow}"]
                );
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [N{firstRow} ; O{lastRow}]");
            }

            // The legend is built from labels placed at fixed positions on the sheet. Each control
            // is removed by name first, so a rerun does not collide with the one left from the
            // previous run.
            string controlName = "label_maturity_char";
            if (VstoSheet.Controls.Contains(controlName))
            {
                VstoSheet.Controls.Remove(controlName);
            }
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label
            {
                Text = "■",
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Arial", 12)
            };
            label1.BringToFront();
            // Each glyph sits at x 20 and its text at x 30, on roughly the same line; the square
            // row is placed above the triangle row.
            VstoSheet.Controls.AddControl(label1, 20, 329, 10, 10, controlName);

            controlName = "label_maturity";
            if (VstoSheet.Controls.Contains(controlName))
            {
                VstoSheet.Controls.Remove(controlName);
            }
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label
            {
                Text = _i18NDictionary.GetTranslation("yield_to_maturity"),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Arial", 10)
            };
            label2.BringToFront();
            VstoSheet.Controls.AddControl(label2, 30, 330, 135, 12, controlName);

            controlName = "label_put_cal_char";
            if (VstoSheet.Controls.Contains(controlName))
            {
                VstoSheet.Controls.Remove(controlName);
            }
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label
            {
                Text = "▲",
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Arial", 8)
            };
            label3.BringToFront();
            VstoSheet.Controls.AddControl(label3, 20, 344, 10, 10, controlName);

            controlName = "label_put_cal";
            if (VstoSheet.Controls.Contains(controlName))
            {
                VstoSheet.Controls.Remove(controlName);
            }
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label
            {
                Text = _i18NDictionary.GetTranslation("yield_to_put_call"),
                ForeColor = Color.Black,
                Font = new System.Drawing.Font("Arial", 10)
            };
            label4.BringToFront();
            VstoSheet.Controls.AddControl(label4, 30, 342, 135, 12, controlName);

        }

        /// <summary>
        /// Метод задания контента графика (заголовка, легенды, осей)
        /// </summary>
        protected override Microsoft.Office.Tools.Excel.Chart GetContentChart(string chartTitle, string chartName = "watchlistBondMap")
        {
            // The chart control is added at 300 by 300; its chart area is widened to 800 by 300
            // further down.
            Microsoft.Office.Tools.Excel.Chart chart = VstoSheet.Controls.AddChart(5, 60, 300, 300, chartName);

            // Title and legend must be enabled before their fonts and text are set, since those
            // objects exist only when enabled.
            chart.HasTitle = true;
            chart.HasLegend = true;

            chart.Legend.Position = XlLegendPosition.xlLegendPositionBottom;
            chart.Legend.Font.Name = _chartFontName;
            chart.Legend.Font.Size = 10;
            chart.Legend.Font.Color = _chartFontColor;

            chart.ChartTitle.Text = chartTitle;
            chart.ChartTitle.Font.Name = _chartFontName;
            chart.ChartTitle.Font.Size = 14;
            chart.ChartTitle.Font.Color = _chartFontColor;

            //Задаем тип графика
            chart.ChartType = XlChartType.xlXYScatter;
            // The chart type is set before the axes are read, so the axes configured below are
            // those of a scatter chart.
            chart.ChartArea.Width = 800;
            chart.ChartArea.Height = 300;

            //Задаем параметры оси y.
            Axis yAxis = (Axis)chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            // The value axis carries the yields (columns J and K).
            yAxis.HasTitle = true;
            yAxis.AxisTitle.Font.Name = _chartFontName;
            yAxis.AxisTitle.Font.Size = 9;
            yAxis.AxisTitle.Font.Color = _chartFontColor;
            yAxis.AxisTitle.Text = _i18NDictionary.GetTranslation("y_axis_title");
            yAxis.HasMajorGridlines = true;

            yAxis.TickLabels.Font.Name = _chartFontName;
            yAxis.TickLabels.Font.Size = 10;
            yAxis.TickLabels.Font.Color = _chartFontColor;

            //Задаем параметры для оси x
            Axis xAxis = (Axis)chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            // In a scatter chart the category axis is the numeric X axis, here carrying the
            // durations (columns N and O).
            xAxis.HasTitle = true;
            xAxis.AxisTitle.Font.Name = _chartFontName;
            xAxis.AxisTitle.Font.Size = 9;
            xAxis.AxisTitle.Font.Color = _chartFontColor;
            xAxis.AxisTitle.Text = _i18NDictionary.GetTranslation("x_axis_title");
            xAxis.HasMajorGridlines = true;

            xAxis.TickLabels.Font.Name = _chartFontName;
            xAxis.TickLabels.Font.Size = 10;
            xAxis.TickLabels.Font.Name = _chartFontName;
            xAxis.TickLabels.Font.Size = 10;
            xAxis.TickLabels.Font.Color = _chartFontColor;

            return chart;
        }
    }
}
