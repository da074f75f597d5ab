/*
 * Lays out a bond market-map sheet with nine fixed columns, fills it with one row per emission,
 * and plots the yield and duration columns as a scatter of circle markers. The constructor picks
 * the translation dictionary and registers the sheet, and the three overridden properties give
 * column widths, row heights and title keys in the same nine-column order as the field list in
 * ProcessTask. ProcessTask writes the header, resets the chart, sets column formats, and feeds
 * each emission through the pagination helpers. Only then does it hand the chart to
 * SetContentChartData, which reads the data rows back from the sheet.
 */
using System;
using ZenteVex.I18N;
using ZenteVex.Sheets.Includes.Main;
using ZenteVex.Libs;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Task = System.Threading.Tasks.Task;

namespace ZenteVex.Sheets
{
    public sealed class BondUserMaps : BondMapsBase
    {
        public BondUserMaps()
        {
            // Every translated text on this sheet, including the header and the series name, is
            // looked up in this "BondMaps" dictionary.
            _i18NDictionary = new Dictionary("BondMaps");
            AddSheet("GalnerelUserMap", true);
        }

        /// <summary>
        /// Holds one width per column, so there are nine entries, matching the nine title keys and
        /// the nine fields written per row.
        /// </summary>
        protected override List<float> ListCellsWidth
        {
            get { return new List<float> {31.29f, 22.14f, 10.57f, 11.57f, 17.43f, 13.71f, 12.86f, 12.57f, 11.86f}; }
        }

        protected override List<float> ListCellsHeight
        {
            // Gives 21 row heights: the first row is 30 and the other twenty are 15.
            get
            {
                return new List<float>
                {
                    30, 15, 15, 15, 15, 15, 15, 15, 15, 15,
                    15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15
                };
            }
        }

        protected override string[] ArraySheetTitlesKeys
        {
            // The position of each key must line up with the field at the same index in
            // ProcessTask, e.g. "user_ytm_effective" (eighth) sits above "tradings_yield_effect"
            // (eighth).
            get
            {
                return new[]
                {
                    "issue",
                    "isin",
                    "maturity",
                    "put_call",
                    "stock_exchange",
                    "date",
                    "indicative_price",
                    "user_ytm_effective",
                    "user_duration"
                };
            }
        }

        protected override void ProcessTask(List<Dictionary<string, string>> listOfBondmapEmissionsItems, string bondMapName, string chartName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по картам рынка");

            // The header goes into the merged block A23:D23 as the translated "bondmap" word
            // followed by the map name.
            ExcelRange = ExcelSheet.Range["A23", "D23"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = $"{_i18NDictionary.GetTranslation("bondmap")} {bondMapName}";

            // The old chart is always cleared, but a new one is built only when there is at least
            // one emission; with null or empty input, _chart can stay unset and the plotting step
            // below is skipped.
            ClearChart(_chart, chartName);
            if (listOfBondmapEmissionsItems != null && listOfBondmapEmissionsItems.Count > 0)
            {
                _chart = GetContentChart(bondMapName, chartName);
            }

            // The order of this list fixes the sheet column of each field: index 0 is the first
            // column, index 8 the ninth.
            List<string> fields = new List<string>
            {
                "document",
                "isin_code",
                "maturity_date",
                "offert_date",
                "trading_ground_name",
                "tradings_maxdate",
                "tradings_indicative_price",
                "tradings_yield_effect",
                "tradings_duration"
            };

            List<string> column_auto_size = new List<string>
            {
                "document",
                "trading_ground_name"
            };

            List<string> column_center = new List<string>
            {
                "isin_code",
                "maturity_date",
                "offert_date",
                "tradings_maxdate"
            };

            List<string> column_numeric = new List<string>
            {
                "tradings_indicative_price",
                "tradings_yield_effect",
                "tradings_duration"
            };

            List<string> column_date = new List<string>
            {
                "maturity_date",
                "offert_date",
                "tradings_maxdate"
            };

            Dictionary<string, int> columns_fixed_numeric_length = new Dictionary<string, int>
            {
                {"tradings_indicative_price", 4},
                {"tradings_yield_effect", 2},
                {"tradings_duration", 2}
            };
            // Left empty, so the minimum-length formatting call below receives an empty map and
            // sets nothing.
            Dictionary<string, int> columns_minimum_numeric_length = new Dictionary<string, int>();

            // Each field name becomes a column letter through its index plus one, e.g.
            // "tradings_yield_effect" at index 7 gives column 8; a name missing from fields would
            // give IndexOf -1 and column 0.
            var listExcelColStringAutoFilter = column_auto_size.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var listExcelColStringFilterCenter = column_center.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var listExcelColStringNumeric = column_numeric.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var listExcelColStringDate = column_date.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var listFixedNumericLength = columns_fixed_numeric_length.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);
            var listMinimumNumericLength = columns_minimum_numeric_length.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

            // The formats must be registered before the loop, because IsExistsFormattingInColumn
            // looks them up for each cell.
            SetFormattingForColumns(ColumnFormattingType.AutoSize, listExcelColStringAutoFilter);
            SetFormattingForColumns(ColumnFormattingType.Center, listExcelColStringFilterCenter);
            SetFormattingForColumns(ColumnFormattingType.Numeric, listExcelColStringNumeric);
            SetFormattingForColumns(ColumnFormattingType.Date, listExcelColStringDate);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, listFixedNumericLength);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, listMinimumNumericLength);

            if (listOfBondmapEmissionsItems != null && listOfBondmapEmissionsItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления карт рынка найдены, обрабатываем");
                // The item count and fields.Count + 1, here 10, are handed to the pagination setup
                // before the workspace is cleaned.
                PaginationInitialize(listOfBondmapEmissionsItems.Count, 26, 1, fields.Count + 1);
                PaginationCleanWorkspace();
                foreach (Dictionary<string, string> emission in listOfBondmapEmissionsItems)
                {
                    int currentCol = 0;

                    var indicativeYieldType = string.Empty;
                    if (emission.ContainsKey("indicative_yield_type"))
                    {
                        indicativeYieldType = emission["indicative_yield_type"];
                        // Coupon-type emissions get no row: the item is skipped in pagination and
                        // neither the row style nor NextItem is applied to it.
                        if (indicativeYieldType == "Coupon")
                        {
                            PaginationSkipItem();
                            continue;
                        }
                    }

                    var indicativeYield = string.Empty;
                    if (emission.ContainsKey("tradings_yield_effect"))
                    {
                        indicativeYield = emission["tradings_yield_effect"];
                    }

                    foreach (string field in fields)
                    {
                        var excelColumnName = GetExcelColumnName(currentCol + 1);
                        // The cell is cleared first, so a field that is missing, empty or "0"
                        // leaves a blank cell rather than a value from an earlier row.
                        PaginationSetValueForColumn(currentCol, "");

                        if (emission.ContainsKey(field) || field == "_")
                        {
                            string item = string.Empty;
                            if (field == "_" && (indicativeYieldType == "Offer" || indicativeYieldType == "Put/Call"))
                            {
                                item = indicativeYield;
                            }
                            else if (field == "indicative_yield")
                            {
                                if (indicativeYieldType == "Offer" || indicativeYieldType == "Put/Call")
                                {
                                    item = string.Empty;
                                }
                                else
                                {
                                    item = indicativeYield;
                                }
                            }
                            else if (emission.ContainsKey(field))
                            {
                                item = emission[field];
                            }

                            // Empty strings, null and the literal "0" all leave the cell blank, so
                            // a real zero value is never shown.
                            if (item == string.Empty || item == "0" || item == null)
                            {
                                currentCol++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, excelColumnName))
                            {
                                // Duration is turned from days into years and rounded to two
                                // places, e.g. 730 becomes 2 and 1000 becomes 2.74; an unparsable
                                // value becomes "0".
                                if (field == "tradings_duration")
                                {
                                    double itemDouble;
                                    item = Utils.TryConvertToDouble(item, out itemDouble) ? Math.Round(itemDouble / 365, 2).ToString() : "0";
                                }

                                // Yield is scaled to a percentage, e.g. 0.075 becomes 7.5; an
                                // unparsable value becomes "0" before the common numeric
                                // formatting.
                                if (field == "tradings_yield_effect")
                                {
                                    double itemDouble;
                                    item = Utils.TryConvertToDouble(item, out itemDouble) ? (itemDouble * 100).ToString() : "0";
                                }

                                item = Utils.ToDoubleString(item);
                            }

                            // The date columns hold Unix timestamps in the input and are converted
                            // to a date string before they are written.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, excelColumnName))
                            {
                                item = Utils.UnixTimeStampToMySqlFormat(item);
                            }

                            PaginationSetValueForColumn(currentCol, item);
                        }

                        currentCol++;
                    }

                    PaginationAddStyleForRow();
                    PaginationNextItem();
                }
                // Styles and formatting are applied once for all rows, after the loop, instead of
                // once for each item.
                PaginationApplyStyles();
                PaginationApplyFormatting();

                if (_chart != null)
                {
                    Logger.Instance.Debug("Строим график на основе полученных данных");
                    // The chart is filled through the dispatcher, so the chart calls run on the
                    // dispatcher's thread and not on the thread that runs ProcessTask.
                    _myDispatcher.Invoke(() =>
                    {
                        SetContentChartData(_chart, _isRemoveOutliers, _isShowLabels);
                    });
                }
            }

            // This runs whether or not there was data, so the sheet is finished even for an empty
            // map.
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по картам рынка");
        }

        private void SetContentChartData(Microsoft.Office.Tools.Excel.Chart chart, bool isRemoveOutliers, bool isShowLabels)
        {
            // The series reads back what ProcessTask wrote, so the data rows must already be
            // filled before this is called.
            var firstDataRow = GetFirstDataRow();
            var lastDataRow = GetLastRow();

            var chartDataValues = ExcelSheet.Range[$"H{firstDataRow}", $"H{lastDataRow}"];
            var chartDataDates = ExcelSheet.Range[$"I{firstDataRow}", $"I{lastDataRow}"];

            Series series = chart.SeriesCollection().NewSeries();
            series.Values = chartDataValues;
            series.XValues = chartDataDates;
            series.Name = _i18NDictionary.GetTranslation("maturity");

            series.MarkerStyle = XlMarkerStyle.xlMarkerStyleCircle;
            series.MarkerSize = 6;
            series.MarkerBackgroundColor = _chartColor;
            series.MarkerForegroundColor = _chartColor;

            series.HasLeaderLines = true;
            series.LeaderLines.Border.Weight = XlBorderWeight.xlThin;
            series.LeaderLines.Border.Color = _chartLeaderLinesColor;
            // After the series is selected, A1 is selected again below, which moves the selection
            // back from the chart to the sheet.
            series.Select();

            if (isShowLabels)
            {
                // The labels come from column A, the issue name, and are placed on the points
                // together with the X-value range.
                var chartDataValuesLabels = ExcelSheet.Range[$"A{firstDataRow}", $"A{lastDataRow}"];
                ShowLabelsOnChart(series, chartDataDates, chartDataValuesLabels, 15);
            }

            ExcelSheet.Range["A1"].Select();

            // Each axis is set in its own try block, so a COM error on the Y axis is only logged
            // and the X axis is still attempted.
            try
            {
                SetChartYAxis(chart, ExcelSheet.Range[$"H{firstDataRow}", $"H{lastDataRow}"], isRemoveOutliers);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [H{firstDataRow} ; H{lastDataRow}]");
            }

            try
            {
                SetChartXAxis(chart, ExcelSheet.Range[$"I{firstDataRow}", $"I{lastDataRow}"]);
            }
            catch (COMException)
            {
                Logger.Instance.Warning($"Unable to got mode from Range [I{firstDataRow} ; I{lastDataRow}]");
            }
        }

    }
}
