/*
 * Fills the latest-values sheet with a date column per distinct date and a row per index type.
 * Process runs the base setup and then hands off to a background task. The task clears rows below
 * row 3 and collects distinct dates from the string-keyed items. It writes these dates newest
 * first across row 4 from column B, recording a column letter for each date. It then writes one
 * row per accepted item from row 5, walking the group ids from groupsId in reverse order. Each row
 * holds the type name in column A and the value under its date's column, and row styles alternate.
 */
using ZenteVex.Localization;
using ZenteVex.Libs;
using ZenteVex.Sheets.Helpers;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    public sealed class Indices : Main
    {
        public Indices() => AddSheet("GalnerelIndices", true);

        #region Public methods

        /// <summary>
        /// groupsId is a semicolon-separated list of integer group ids.
        /// </summary>
        public void Process(List<Dictionary<string, string>> listOfIndicesLastValueItems, string groupsId)
        {
            ProcessBase();
            Task.Run(() => ProcessTask(listOfIndicesLastValueItems, groupsId));
        }

        #endregion

        #region Base methods overrides

        protected override List<float> ListColumnsWidth => new List<float> { 45, 15, 35 };
        protected override List<float> ListCellsHeight => new List<float> { 15, 15, 10 };

        /// <summary>
        /// Only A3 is set here, under the base header; row 4 and below belong to ProcessTask.
        /// </summary>
        protected override void SetContentHeader()
        {
            base.SetContentHeader();

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "title", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
        }

        #endregion

        #region Private methods

        #region Thread methods

        private void ProcessTask(List<Dictionary<string, string>> listOfIndicesLastValueItems, string groupsId)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по индексу");

            // The reversed order is the order in which group keys are added to
            // dictTempIndexGroupTypes, which the row-writing loop walks.
            IEnumerable<string> reverseGroups = groupsId.Split(';').Reverse();

            // Rows past 3 hold previous content, so they are cleared from A4 to the last used
            // cell.
            if (ExcelSheet.UsedRange.Rows.Count > 3)
            {
                string cellTo = string.Concat(GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count), ExcelSheet.UsedRange.Rows.Count);
                CleanRange("A4", cellTo);
            }

            var dictColumns = new Dictionary<long, string>();
            var listEnteredDates = new List<long>();
            var dictTempIndexGroupTypes = new Dictionary<int, List<int>>();

            var countTargetColumn = 2;
            foreach (string group in reverseGroups)
            {
                // Every id in groupsId gets an entry up front; int.Parse throws on any entry that
                // is not an integer, such as the empty entry left by a trailing semicolon.
                int idGroup = int.Parse(group);
                dictTempIndexGroupTypes[idGroup] = new List<int>();
            }
            if (listOfIndicesLastValueItems.Count > 0)
            {
                foreach (Dictionary<string, string> itemIndexValue in listOfIndicesLastValueItems)
                {
                    // Items with no date or value, or with value "0", add no date column.
                    if (!itemIndexValue.ContainsKey("date") || !itemIndexValue.ContainsKey("value") || itemIndexValue["value"] == "0") continue;

                    int idGroup = int.Parse(itemIndexValue["index_group_id"]);
                    int idGroupType = int.Parse(itemIndexValue["type_id"]);

                    // The date is a Unix timestamp string, and each converted date is kept once by
                    // its ticks, so two items with the same date share one column.
                    if (ZenteVex.Libs.Utils.TryConvertUnixTimeStampToDateTime(itemIndexValue["date"], out DateTime dateValue))
                    {
                        if (listEnteredDates.Contains(dateValue.Ticks)) continue;

                        dictTempIndexGroupTypes[idGroup].Add(idGroupType);
                        listEnteredDates.Add(dateValue.Ticks);
                        countTargetColumn++;
                    }
                }
            }

            // Sorting in descending order of ticks puts the newest date in column B, the next in
            // C, and so on.
            listEnteredDates = listEnteredDates.OrderByDescending(x => x).ToList();

            countTargetColumn = 2;
            int rowTitlesDate = 4;
            if (listEnteredDates.Count > 0)
            {
                ExcelRange = ExcelSheet.Range[$"A{rowTitlesDate}"];
                ExcelRange.Value2 = LocalizationProvider.Translate(Name, "index", ELanguage.Russian);
                ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
                ExcelRange.WrapText = true;

                foreach (long groupLong in listEnteredDates)
                {
                    var date = new DateTime(groupLong);
                    string group = GetExcelColumnName(countTargetColumn);
                    // dictColumns maps each date's ticks to its column letter, and the rows below
                    // use it to place each value.
                    dictColumns.Add(groupLong, group);

                    ExcelRange = ExcelSheet.Range[$"{group}{rowTitlesDate}"];
                    ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    ExcelRange.NumberFormat = CellFormatHelper.ToDate("DD/MM/YYYY");
                    ExcelRange.Value2 = date.ToString("dd.MM.yyyy");
                    ExcelRange.ColumnWidth = 15;

                    countTargetColumn++;
                }
            }

            int currentReadyRow = 5;
            int countRowTypesPaint = 0;

            // lastColumn limits row styling to the date columns; with no dates, only column A is
            // styled.
            string lastColumn = dictColumns.Count > 0 ? dictColumns.Last().Value : "A";

            if (listOfIndicesLastValueItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления информации по индексу найдены, обрабатываем");

                // The outer loop visits each group and the inner loop visits every item, so rows
                // come out grouped by index group and keep input order within a group.
                foreach (KeyValuePair<int, List<int>> itemIdIndexGroup in dictTempIndexGroupTypes)
                {
                    foreach (Dictionary<string, string> item in listOfIndicesLastValueItems)
                    {
                        if (!item.ContainsKey("value") || !item.ContainsKey("type_id")) continue;

                        int valueGroup = int.Parse(item["index_group_id"]);
                        string valueType = item["type"];
                        string valueItem = item["value"];

                        if (itemIdIndexGroup.Key != valueGroup) continue;

                        // The row is styled before the item is checked; if the item is then
                        // rejected, currentReadyRow does not move and the next accepted item
                        // reuses this row.
                        ExcelRange = ExcelSheet.Range[$"A{currentReadyRow}", $"{lastColumn}{currentReadyRow}"];

                        if (countRowTypesPaint == 0)
                            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
                        else
                            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);

                        ExcelRange.NumberFormat = CellFormatHelper.ToAnyString();

                        ExcelRange = ExcelSheet.Range[$"A{currentReadyRow}"];

                        // An item is written only when its value is non-empty and non-zero and its
                        // date has a column on row 4.
                        if (valueItem != string.Empty && valueItem != "0" && valueItem != null && item.ContainsKey("date") &&
                            ZenteVex.Libs.Utils.TryConvertUnixTimeStampToDateTime(item["date"], out DateTime date) &&
                            dictColumns.ContainsKey(date.Ticks))
                        {
                            ExcelRange.Value2 = valueType;

                            string column2Dat = dictColumns[date.Ticks];
                            ExcelRange = ExcelSheet.Range[$"{column2Dat}{currentReadyRow}"];
                            ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                            ExcelRange.NumberFormat = CellFormatHelper.ToFixedNumeric(2);
                            ExcelRange.Value2 = ZenteVex.Libs.Utils.ToDoubleString(valueItem);

                            // Column A is refitted after each written row so that it fits the
                            // longest type name.
                            ExcelSheet.Columns["A"].AutoFit();
                            // countRowTypesPaint flips between 0 and 1 for each written row, so
                            // rows 5, 6 and 7 get StyleOne, StyleTwo and StyleOne.
                            countRowTypesPaint = countRowTypesPaint == 0 ? 1 : 0;
                            currentReadyRow++;
                        }
                    }
                }
            }

            // This runs whether or not any rows were written.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по индексу");
        }

        #endregion

        #endregion
    }
}
