/*
 * Builds a scatter chart on the sheet, fills it with one series taken from two data columns, and
 * fixes its axis bounds from worksheet percentiles. ProcessBase must run first, because it stores
 * the chart name used when the control is created and the outlier and label flags read later.
 * GetContentChart creates and styles the control; once _chart holds the chart, SetContentChartData
 * adds a series through SetChartSeries, optionally labels spread-out points through
 * ShowLabelsOnChart, and scales both axes through SetChartAxis. The chart and sheet objects
 * (_chart, ExcelSheet, VstoSheet) are kept by the base class, and ClearChart removes an earlier
 * chart control by its name.
 */
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace ZenteVex.Sheets
{
    public abstract class BondMapsBase : Main
    {
        #region Protected Fields

        /// <summary>
        /// Dispatcher of the thread that called ProcessBase, captured there.
        /// </summary>
        protected Dispatcher _myDispatcher;

        protected string _chartFontName = "Arial";

        /// <summary>
        /// Column letters for X and Y values; SetContentChartData joins each with the first and
        /// last data row numbers to form range addresses.
        /// </summary>
        protected string _chartColumnDataX = "A";

        protected string _chartColumnDataY = "B";

        /// <summary>
        /// Column holding the label text for each row, read only when labels are shown; its rows
        /// line up with the X column.
        /// </summary>
        protected string _chartColumnComments = string.Empty;

        /// <summary>
        /// Name given to the chart control in GetContentChart; set by ProcessBase.
        /// </summary>
        protected string _chartName;

        protected Microsoft.Office.Tools.Excel.Chart _chart;

        protected string _chartSeriesName;

        //Colors: https://htmlcolors.com/google-color-picker
        protected int _chartColor = 0x0099FF;

        /// <summary>
        /// Border color of the leader lines that join moved data labels to their points.
        /// </summary>
        protected int _chartLeaderLinesColor = 0xA6A6A6;

        //https://docs.microsoft.com/en-us/office/vba/api/excel.xlchartitemtype
        protected XlChartType _chartType = XlChartType.xlXYScatter;

        /// <summary>
        /// Font color for the title, axis titles and tick labels; left at its default unless a
        /// subclass assigns it.
        /// </summary>
        protected int _chartFontColor;

        /// <summary>
        /// Default only; ProcessBase overwrites both flags.
        /// </summary>
        protected bool _isRemoveOutliers = true;

        protected bool _isShowLabels;
        #endregion Protected Fields

        #region Protected Properties

        protected override int SheetTitleRowIndex => 25;

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// Runs the base setup first, then stores the dispatcher, chart name and flags; later
        /// methods read these fields, so this must run before GetContentChart and
        /// SetContentChartData.
        /// </summary>
        protected virtual void ProcessBase(string chartName, bool isRemoveOutliers, bool isShowLabels)
        {
            ProcessBase();
            _myDispatcher = Dispatcher.CurrentDispatcher;
            _chartName = chartName;
            _isRemoveOutliers = isRemoveOutliers;
            _isShowLabels = isShowLabels;
        }

        /// <summary>
        /// Heights for rows 1 to 21, where row 1 is twice as tall as the rest; a new list is built
        /// on every read.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>
        {
            30, //A1
            15, //A2
            15, //A3
            15, //A4
            15, //A5
            15, //A6
            15, //A7
            15, //A8
            15, //A9
            15, //A10
            15, //A11
            15, //A12
            15, //A13
            15, //A14
            15, //A15
            15, //A16
            15, //A17
            15, //A18
            15, //A19
            15, //A20
            15  //A21
        };

        /// <summary>
        /// Removes the named VSTO control if the sheet has one, then deletes the chart object; any
        /// exception is swallowed, so clearing a missing or already deleted chart never throws. The
        /// name defaults to "bondMap", not to _chartName.
        /// </summary>
        protected virtual void ClearChart(Microsoft.Office.Tools.Excel.Chart chart, string chartName = "bondMap")
        {
            try
            {
                if (VstoSheet.Controls.Contains(chartName))
                {
                    VstoSheet.Controls.Remove(chartName);
                }
                chart?.Delete();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the control at the given position with a 300 by 300 placement, then widens the
        /// chart area to 800 by 300. Axis titles come from LocalizationProvider using this sheet's
        /// Name with the keys "y_axis_title" and "x_axis_title", always in Russian.
        /// </summary>
        protected virtual Microsoft.Office.Tools.Excel.Chart GetContentChart(string chartTitle, double posX, double posY)
        {
            var control = VstoSheet.Controls.AddChart(posX, posY, 300, 300, _chartName);
            control.HasTitle = true;
            control.HasLegend = false;
            control.ChartTitle.Text = chartTitle;
            control.ChartTitle.Font.Name = _chartFontName;
            control.ChartTitle.Font.Size = 14;
            control.ChartTitle.Font.Color = _chartFontColor;
            control.ChartType = _chartType;
            control.ChartArea.Width = 800;
            control.ChartArea.Height = 300;

            // In a scatter chart the value axis is the vertical Y axis.
            Axis axisValue = control.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            axisValue.HasTitle = true;
            axisValue.AxisTitle.Font.Name = _chartFontName;
            axisValue.AxisTitle.Font.Size = 9;
            axisValue.AxisTitle.Font.Color = _chartFontColor;
            axisValue.AxisTitle.Text = LocalizationProvider.Translate(Name, "y_axis_title", ELanguage.Russian);
            axisValue.HasMajorGridlines = true;
            axisValue.TickLabels.Font.Name = _chartFontName;
            axisValue.TickLabels.Font.Size = 10;
            axisValue.TickLabels.Font.Color = _chartFontColor;

            // The category axis is the horizontal X axis here.
            Axis axisCategory = control.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
            axisCategory.HasTitle = true;
            axisCategory.AxisTitle.Font.Name = _chartFontName;
            axisCategory.AxisTitle.Font.Size = 9;
            axisCategory.AxisTitle.Font.Color = _chartFontColor;
            axisCategory.AxisTitle.Text = LocalizationProvider.Translate(Name, "x_axis_title", ELanguage.Russian);
            axisCategory.HasMajorGridlines = true;
            axisCategory.TickLabels.Font.Name = _chartFontName;
            axisCategory.TickLabels.Font.Size = 10;

            axisCategory.TickLabels.Font.Name = _chartFontName;
            axisCategory.TickLabels.Font.Size = 10;
            axisCategory.TickLabels.Font.Color = _chartFontColor;

            return control;
        }

        /// <summary>
        /// Picks at most maxLabels points whose values are spread apart and writes each point's
        /// text from rangeLabels as its data label. Positions are 1-based row offsets shared by
        /// rangeValues, rangeLabels and the series points, which is why CheckRangesForLabels
        /// demands equal cell counts.
        /// </summary>
        protected virtual void ShowLabelsOnChart(Series series, Range rangeValues, Range rangeLabels, int maxLabels = 15)
        {
            // Each tuple holds a 1-based position in the range and the numeric value found there.
            var (listCoordY, index) = (new List<Tuple<int, double>>(), 1);

            if (CheckRangesForLabels(rangeValues, rangeLabels) == false)
            {
                return;
            }
            if (maxLabels < 1)
            {
                return;
            }

            //собираем координаты выбросов
            if (rangeValues.Cells.Count <= 1)
            {
                // A one-cell range returns Value2 as a single value rather than an array, so it is
                // parsed directly as position 1.
                if (double.TryParse(rangeValues.Cells.Value2?.ToString(), out double value))
                {
                    listCoordY.Add(new Tuple<int, double>(1, value));
                }
            }
            else
            {
                // A multi-cell range returns a 1-based two-dimensional array; only column 1 is
                // read, and for a one-column range Length equals the row count. Empty or
                // non-numeric cells are skipped, but kept entries retain their original positions.
                var arr = (Array)rangeValues.Cells.Value2;
                for (index = 1; index <= arr.Length; index++)
                {
                    var value1 = arr.GetValue(index, 1);
                    if (value1 != null && double.TryParse(value1.ToString(), out var doubleValue))
                    {
                        listCoordY.Add(new Tuple<int, double>(index, doubleValue));
                    }
                }
            }

            //выбираем только maxLabels первых выбросов
            if (listCoordY.Count > maxLabels)
            {
                // Sorting puts close values next to each other; each pass removes the lower member
                // of the closest adjacent pair checked for i1 from 1 to Count-3, so the smallest
                // value and the two largest are never removed. With values 1, 2, 2.1, 5, 9, 10 and
                // maxLabels 5 the diffs are 0.1, 2.9 and 4, so 2 is removed, leaving 1, 2.1, 5, 9,
                // 10.
                listCoordY = listCoordY.OrderBy(c => c.Item2).ToList();
                while (listCoordY.Count > maxLabels)
                {
                    var min = double.MaxValue;
                    var minIndex = 1;
                    for (var i1 = 1; i1 < listCoordY.Count - 2; i1++)
                    {
                        var diff = Math.Abs(listCoordY[i1 + 1].Item2 - listCoordY[i1].Item2);
                        if (diff < min)
                        {
                            minIndex = i1;
                            min = diff;
                        }
                    }
                    listCoordY.RemoveAt(minIndex);
                }
            }

            //Выводим labels для выбросов на график
            foreach (var t in listCoordY)
            {
                // The as-cast gives null for a numeric or empty label cell.
                var label = rangeLabels.Cells[t.Item1, Type.Missing].Value as string;
                var point = (Point)series.Points(t.Item1);
                point.HasDataLabel = true;
                var dataLabel = point.DataLabel;
                series.Select();
                dataLabel.Text = label;
                // Places the label 40 above and 15 to the right of its point; the series' leader
                // lines then join label and point.
                dataLabel.Top = point.Top - 40;
                dataLabel.Left = point.Left + 15;
            }
        }

        /// <summary>
        /// Logs and returns false for a null chart so callers can return early.
        /// </summary>
        protected virtual bool CheckChart(Microsoft.Office.Tools.Excel.Chart chart)
        {
            if (chart == null)
            {
                Logger.Instance.Error("Chart is null");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a null range or one with no cells, logging which case occurred.
        /// </summary>
        protected virtual bool CheckRange(Range range)
        {
            if (range == null)
            {
                Logger.Instance.Error("Range is null");
                return false;
            }

            if (range.Cells == null || range.Cells.Count == 0)
            {
                Logger.Instance.Error("Range is empty");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both ranges must be non-null, non-empty and of equal cell count, since the same position
        /// indexes values and labels.
        /// </summary>
        protected virtual bool CheckRangesForLabels(Range rangeValues, Range rangeLabels)
        {
            if (rangeValues == null)
            {
                Logger.Instance.Error("Range of values is null");
                return false;
            }
            if (rangeLabels == null)
            {
                Logger.Instance.Error("Range of labels is null");
                return false;
            }
            if (rangeValues.Cells == null || rangeValues.Cells.Count == 0)
            {
                Logger.Instance.Error("Range of values is empty");
                return false;
            }
            if (rangeLabels.Cells == null || rangeLabels.Cells.Count == 0)
            {
                Logger.Instance.Error("Range of labels is empty");
                return false;
            }
            if (rangeValues.Cells.Count != rangeLabels.Cells.Count)
            {
                Logger.Instance.Error($"Incorrent number of cells: {rangeValues.Cells.Count} values cells, {rangeLabels.Cells.Count} labels cells");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses rows from GetFirstDataRow to GetLastRow in the X and Y columns; each call adds a
        /// new series to _chart rather than replacing one.
        /// </summary>
        protected virtual void SetContentChartData()
        {
            //Получаем период на который выведен контент в области "Данные"
            var firstDataRow = GetFirstDataRow();
            var lastDataRow = GetLastRow();
            var columnX = _chartColumnDataX;
            var columnY = _chartColumnDataY;
            var rangeX = ExcelSheet.Range[$"{columnX}{firstDataRow}", $"{columnX}{lastDataRow}"];
            var rangeY = ExcelSheet.Range[$"{columnY}{firstDataRow}", $"{columnY}{lastDataRow}"];

            var chartSeries = SetChartSeries();


            chartSeries.Values = rangeY;
            chartSeries.XValues = rangeX;
            chartSeries.Select();
            if (_isShowLabels == true)
            {
                var rangeComments = ExcelSheet.Range[$"{_chartColumnComments}{firstDataRow}", $"{_chartColumnComments}{lastDataRow}"];
                // The X range is passed as the values to thin, so labels spread along the
                // horizontal axis, and each label text comes from the comments column in the same
                // row.
                ShowLabelsOnChart(chartSeries, rangeX, rangeComments);
            }

            // Passes cell addresses rather than ranges; SetChartAxis rebuilds the ranges from
            // them.
            SetChartAxis($"{columnX}{firstDataRow}", $"{columnX}{lastDataRow}", $"{columnY}{firstDataRow}", $"{columnY}{lastDataRow}");

        }

        /// <summary>
        /// Adds an empty series to _chart with circle markers filled and outlined in _chartColor,
        /// plus thin leader lines for labels moved off their points; the caller sets Values and
        /// XValues.
        /// </summary>
        protected virtual Series SetChartSeries()
        {
            Series chartSeries = _chart.SeriesCollection().NewSeries();
            chartSeries.Name = _chartSeriesName;
            chartSeries.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
            chartSeries.MarkerBackgroundColor = _chartColor;
            chartSeries.MarkerForegroundColor = _chartColor;


            chartSeries.HasLeaderLines = true;
            chartSeries.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
            chartSeries.LeaderLines.Border.Color = _chartLeaderLinesColor;
            return chartSeries;
        }

        /// <summary>
        /// Each axis is scaled in its own try block, so a COMException from a worksheet function on
        /// one range is logged as a warning and the other axis is still scaled.
        /// </summary>
        protected virtual void SetChartAxis(string xFrom, string xTo, string yFrom, string yTo)
        {
            ExcelSheet.Range["A1"].Select();

            //Ограничиваем максимум по оси Х
            try
            {
                SetChartXAxis(_chart, ExcelSheet.Range[xFrom, xTo]);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [{xFrom};{xTo}]");
            }

            //Обрезаем выбросы
            try
            {
                SetChartYAxis(_chart, ExcelSheet.Range[yFrom, yTo], _isRemoveOutliers);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [{yFrom};{yTo}]");
            }
        }

        /// <summary>
        /// Percentile at 1 is the largest value in the range. The minimum is pinned to 0 and the
        /// maximum rounded up, so 7.3 becomes 8; a maximum of exactly 0 leaves the axis maximum
        /// unchanged.
        /// </summary>
        protected virtual void SetChartXAxis(Microsoft.Office.Tools.Excel.Chart chart, Range range)
        {
            if (CheckChart(chart) == false || CheckRange(range) == false)
            {
                return;
            }

            var maximumScale = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(range, 1);

            Axis axisCategory = chart.Axes(XlAxisType.xlCategory,
            XlAxisGroup.xlPrimary);
            axisCategory.MinimumScale = 0;
            if (maximumScale != 0)
            {
                axisCategory.MaximumScale = Math.Ceiling(maximumScale);
            }
        }

        /// <summary>
        /// Sets the value axis to the range's minimum and maximum or, with isRemoveOutliers, to the
        /// smallest and largest actual values between the 5th and 95th percentiles. Bounds are
        /// rounded outward, and a bound of exactly 0 is not applied, so a true minimum of 0 leaves
        /// the axis minimum unchanged.
        /// </summary>
        protected virtual void SetChartYAxis(Microsoft.Office.Tools.Excel.Chart chart, Range range, bool isRemoveOutliers)
        {

            if (CheckChart(chart) == false || CheckRange(range) == false)
            {
                return;
            }

            double percentileMin, percentileMax;

            if (isRemoveOutliers == true)
            {
                // Excel interpolates between values here; whole numbers 1 to 20 give 1.95 and
                // 19.05.
                percentileMin = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(range, 0.05);
                percentileMax = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(range, 0.95);

                var list = new List<object>();
                if (range.Cells.Count == 1)
                {
                    // A one-cell range yields a single value, not an array.
                    var value = range.Cells.Value2;
                    if (value != null)
                    {
                        list.Add(value);
                    }
                }
                else
                {
                    // Reads every cell row by row across all columns, skipping empty ones.
                    var array = (Array)range.Cells.Value2;
                    var length = array.GetLength(0);
                    var width = array.GetLength(1);

                    // due to 1-based indexing
                    for (var dimA = 1; dimA <= length; ++dimA)
                    {
                        for (var dimB = 1; dimB <= width; ++dimB)
                        {
                            var value = array.GetValue(dimA, dimB);
                            if (value != null)
                            {
                                list.Add(value);
                            }
                        }
                    }
                }


                var listCleaned = new List<double>();

                foreach (var item in list)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Only values that Utils.TryConvertToDouble accepts are kept, each distinct
                    // value once; duplicates would not change the later minimum and maximum.
                    if (Utils.TryConvertToDouble(item.ToString(), out var val) == false)
                    {
                        continue;
                    }
                    if (!listCleaned.Contains(val))
                    {
                        listCleaned.Add(val);
                    }
                }

                // Оставляем только первый (0.05) и последний (0.95) перцентиль
                listCleaned = listCleaned.Where(c => c >= percentileMin && c <= percentileMax).ToList();
                // Snaps the bounds to real data: with 1 to 20 the values 2 to 19 remain, giving 2
                // and 19. If no value lies in the window, the interpolated percentiles stay.
                if (listCleaned.Count > 0)
                {
                    percentileMin = listCleaned.Min();
                    percentileMax = listCleaned.Max();
                }
            }
            else
            {
                // Percentiles 0 and 1 are the exact minimum and maximum.
                percentileMin = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(range, 0);
                percentileMax = Globals.ThisAddIn.Application.WorksheetFunction.Percentile(range, 1);
            }

            Axis axisValue = chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            if (percentileMin != 0)
            {
                // Floor and Ceiling widen the axis to whole numbers, so 2.4 to 7.6 becomes 2 to 8.
                axisValue.MinimumScale = Math.Floor(percentileMin);
            }

            if (percentileMax != 0)
            {
                axisValue.MaximumScale = Math.Ceiling(percentileMax);
            }
        }

        #endregion Protected Methods
    }
}
