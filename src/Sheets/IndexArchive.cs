/*
 * Fills the index archive sheet with one row per date and one column per index. Process runs the
 * base setup on the calling thread, then a background task takes over. The task writes the index
 * names and period into A3 and A4 and clears rows left from an earlier load. It then writes a
 * title row at row 7 and the value rows from row 8 down. Group archive data is used in place of
 * single-index data when both are given. The single-index list also supplies a one-column layout
 * when no index list is passed, and each value is placed by matching its TypeId to an index Id.
 */
using ZenteVex.Localization;
using ZenteVex.REST.Data;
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
    public sealed class IndexArchive : Main
    {
        public IndexArchive() => AddSheet("GalnerelIndexArchive", true);

        #region Public methods

        /// <summary>
        /// ProcessBase finishes before the task is queued, so its setup is in place before
        /// ProcessTask touches any cells; Process returns without waiting for the sheet to fill.
        /// </summary>
        public void Process(List<IndexArchiveValue> listIndexArchiveValueData, List<IndexGroupArchiveValue> listIndexGroupArchiveValueData,
            List<IndexBaseData> listIndexesGroupData, string dateStart, string dateEnd)
        {
            ProcessBase();
            Task.Run(() => ProcessTask(listIndexArchiveValueData, listIndexGroupArchiveValueData, listIndexesGroupData, dateStart, dateEnd))
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug(t.Exception?.ToString());
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        #endregion

        #region Base methods overrides

        protected override List<float> ListColumnsWidth => new List<float> { 20, 15, 15 };
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 30 };

        /// <summary>
        /// A3 and A4 get plain translated labels here; ProcessTask later overwrites both cells with
        /// the index names and the period.
        /// </summary>
        protected override void SetContentHeader()
        {
            base.SetContentHeader();

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "index", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "period", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
        }

        #endregion

        #region Private methods

        #region Thread methods

        private void ProcessTask(List<IndexArchiveValue> listIndexArchiveValueData, List<IndexGroupArchiveValue> listIndexGroupArchiveValueData,
            List<IndexBaseData> listIndexesGroupData, string dateStart, string dateEnd)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по архиву индекса");

            // oneIndex is true whenever single-index data is present, even if group data is passed
            // too; it only picks the singular or plural label for A3.
            bool oneIndex = listIndexArchiveValueData != null && listIndexArchiveValueData.Count > 0;
            if (listIndexesGroupData == null) listIndexesGroupData = new List<IndexBaseData>();

            // With no index list, the first single-index record becomes the only column, using its
            // TypeId (0 when null) and TypeName; for example, TypeId 12 gives one column that
            // takes only values of type 12.
            if (listIndexesGroupData.Count == 0 & oneIndex)
                listIndexesGroupData = new List<IndexBaseData>
                {
                    new IndexBaseData(
                        listIndexArchiveValueData[0].TypeId ?? 0,
                        listIndexArchiveValueData[0].TypeName
                    )
                };

            var indexesTitle = string.Join(", ", listIndexesGroupData.Select(c => c.Name));
            // The result is read by position in the order of the keys passed: 0 is the singular
            // label, 1 the plural label and 2 the period label.
            var trans = LocalizationProvider.Translate(Name, ELanguage.Russian, new[] { "index", "indices", "period" });

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = string.Concat(oneIndex ? trans[0] : trans[1], " ", indexesTitle);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            ExcelRange = ExcelSheet.Range["A4"];
            // The start and end strings are written as received, joined by " - ", without being
            // parsed.
            ExcelRange.Value2 = string.Concat(trans[2], " ", dateStart, " - ", dateEnd);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            // Rows 1 to 6 are header, so anything past row 6 is left from a previous load and is
            // cleared from A7 to the last used cell.
            if (ExcelSheet.UsedRange.Rows.Count > 6)
            {
                string cellTo = string.Concat(GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count), ExcelSheet.UsedRange.Rows.Count);
                CleanRange("A7", cellTo);
            }

            // Titles sit on row 7 and values start on row 8, both from column A, so each value
            // lines up under its title.
            ProcessUpdateTitles(listIndexesGroupData, 1, 7);
            ProcessArchiveValues(listIndexArchiveValueData, listIndexGroupArchiveValueData, listIndexesGroupData, 1, 8);
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по архиву индекса");
        }

        /// <summary>
        /// The title row is the date label followed by the index names in list order, and
        /// ProcessArchiveValues must fill cells in the same order; every column gets width 15.
        /// </summary>
        private void ProcessUpdateTitles(List<IndexBaseData> listIndexesGroupData, int startColumn, int startRow)
        {
            List<string> listOfTitles = listIndexesGroupData.Select(c => c.Name).ToList();
            listOfTitles.Insert(0, LocalizationProvider.Translate(Name, "date", ELanguage.Russian));

            var dictColumnSize = listOfTitles.ToDictionary(c => listOfTitles.IndexOf(c) + 1, _ => 15f);

            SetColumnWidth(dictColumnSize);
            SetContentTitleFields(listOfTitles.ToArray(), startRow, startColumn);
        }

        private void ProcessArchiveValues(List<IndexArchiveValue> listIndexArchiveValueData, List<IndexGroupArchiveValue> listIndexGroupArchiveValueData,
            List<IndexBaseData> listIndexesGroupData, int startColumn, int startRow)
        {
            // With no data in either list, the sheet keeps only its header and title row.
            if ((listIndexArchiveValueData == null || listIndexArchiveValueData.Count == 0) &&
                (listIndexGroupArchiveValueData == null || listIndexGroupArchiveValueData.Count == 0))
            {
                Logger.Instance.Debug("Данные по котировкам не найдены");
                return;
            }

            Logger.Instance.Debug("Данные по котировкам найдены, обрабатываем");

            // Each key is a date string mapped to its (TypeId, Value) pairs, and records missing a
            // value or type are dropped; the dates are sorted in descending order by string
            // comparison of their text.
            Dictionary<string, List<Tuple<int?, double?>>> valuesMatrix;
            if (listIndexGroupArchiveValueData != null && listIndexGroupArchiveValueData.Count > 0)
            {
                valuesMatrix = listIndexGroupArchiveValueData
                    .Where(c => c.Value != null && c.TypeId != null)
                    .GroupBy(c => c.Date)
                    .OrderByDescending(c => c.Key)
                    .ToDictionary(c => c.Key, c => c.Select(__ => new Tuple<int?, double?>(__.TypeId, __.Value)).ToList());
            }
            else
            {
                valuesMatrix = listIndexArchiveValueData
                    .Where(c => c.Value != null && c.TypeId != null)
                    .GroupBy(c => c.Date)
                    .OrderByDescending(c => c.Key)
                    .ToDictionary(c => c.Key, c => c.Select(__ => new Tuple<int?, double?>(__.TypeId, __.Value)).ToList());
            }

            GetExcelColumnName(startColumn);
            GetExcelColumnName(startColumn + listIndexesGroupData.Count);

            // The first cell of each row takes the centred date setting, and every value cell
            // takes the right-aligned numeric setting with two decimals.
            var setColumn = new SheetColumnSettings(EColumnFormattingType.Center, EColumnFormattingType.Date);
            var setRows = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 2
            };

            var columnsStackToRows = new List<Tuple<string, SheetColumnSettings>[]>();

            // Each row is the date followed by one cell per index, in listIndexesGroupData order;
            // for indexes with Ids 1 and 2 where a date holds only type 2, the row is [date, null,
            // value].
            foreach (var key in valuesMatrix.Keys)
            {
                List<Tuple<int?, double?>> value = valuesMatrix[key];
                var columnToStackRow = new List<Tuple<string, SheetColumnSettings>> { new Tuple<string, SheetColumnSettings>(key, setColumn) };

                foreach (IndexBaseData index in listIndexesGroupData)
                {
                    // FirstOrDefault keeps the first value for a type on a date, and any later
                    // duplicates are ignored.
                    columnToStackRow.Add(new Tuple<string, SheetColumnSettings>(value.FirstOrDefault(c => c.Item1.Value == index.Id)?.Item2?.ToString(), setRows));
                }

                columnsStackToRows.Add(columnToStackRow.ToArray());
            }

            if (columnsStackToRows.Count == 0)
            {
                Logger.Instance.Debug("Данные по котировкам не найдены");
                return;
            }

            // Every row has the same layout, so the first row's settings (one date setting, then
            // one numeric setting per index) serve as the settings for all columns.
            var columnsSettings = columnsStackToRows[0].Select(c => c.Item2).ToList();
            SetFieldSettings(columnsSettings);
            UseFieldsForRows(startColumn, startRow, columnsStackToRows, false);
        }

        #endregion

        #endregion
    }
}
