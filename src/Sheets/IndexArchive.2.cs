/*
 * Fills an index history sheet: one row per date and one column per selected index, with the dates
 * in column 1. ProcessIndexArchiveValues prepares the sheet and starts ProcessIndexArchiveTask on
 * a background task. That task rewrites the header, clears old output from row 6 down, and
 * rebuilds the title row and the index-to-column map through UpdateTitle. It then writes grouped
 * values from row 7 with alternating row styles.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Helpers;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;

#endregion

namespace ZenteVex.Sheets
{
    public sealed class IndexArchive : Main
    {
        #region Private fields
        /// <summary>
        /// Both are rebuilt by UpdateTitle on every load; the data loop relies on
        /// _indexIdColumnMap, so UpdateTitle must run before any value is written.
        /// </summary>
        private List<string> _listOfTitles;
        private Dictionary<int, int> _indexIdColumnMap;
        #endregion


        #region Constructors
        public IndexArchive()
        {
            _i18NDictionary = new Dictionary(GetType().Name);
            AddSheet("GalnerelIndexArchive");
        }
        #endregion


        #region Override properties
        protected override List<float> ListCellsWidth =>
            new List<float>
            {
                15.00f,
                15.00f,
                13.00f
            };

        protected override List<float> ListCellsHeight =>
            new List<float> { 30, 15, 34.5f };

        protected override string[] ArraySheetTitlesKeys =>
            new[]
            {
                "date",
                "value"
            }
            ;

        protected override int SheetTitleRowIndex => 6;
        #endregion


        #region Override methods
        /// <summary>
        /// Writes only the "index" and "period" labels into A3 and A4; the background task later
        /// overwrites both cells with the actual names and dates.
        /// </summary>
        protected override void SetContentHeader()
        {
            base.SetContentHeader();

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("index");
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("period");
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Returns as soon as the task starts; exceptions raised inside the task are not caught
        /// here.
        /// </summary>
        public void ProcessIndexArchiveValues(List<Dictionary<string, string>> listOfIndexArchiveValuesItems, Dictionary<int, string> indexNamesDictionary, string dateStart, string dateEnd)
        {
            PrepareSheetBeforeLoading();
            PrepareInterface();
            SetContentHeader();

            Task.Run(() =>
            {
                ProcessIndexArchiveTask(listOfIndexArchiveValuesItems, indexNamesDictionary, dateStart, dateEnd);
            });
        }

        private void ProcessIndexArchiveTask(List<Dictionary<string, string>> listOfIndexArchiveValuesItems, Dictionary<int, string> indexNamesDictionary, string dateStart, string dateEnd)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по архиву индекса");

            var items = string.Join(", ", indexNamesDictionary.Values);
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = indexNamesDictionary.Count > 1 ? _i18NDictionary.GetTranslation("indices") + " " + items : _i18NDictionary.GetTranslation("index") + " " + items;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("period") + " " + dateStart + " - " + dateEnd;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Clears everything from row 6 to the last used row and column, so titles and rows
            // from an earlier, wider load do not remain.
            CleanRange(ExcelSheet.Range[$"A{6}", $"{GetExcelColumnName(GetLastColumn())}{GetLastRow()}"]);

            // lastIndexId is the right-most column number, used to style each full data row.
            var lastIndexId = UpdateTitle(indexNamesDictionary);

            var currentRow = 7;
            var isOddRow = true;

            if (listOfIndexArchiveValuesItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления архива по индексу найдены, обрабатываем");

                // Values are grouped by their raw date string, one sheet row per group, ordered
                // descending by that string rather than by its numeric value.
                foreach (var item in listOfIndexArchiveValuesItems.GroupBy(c => c["date"]).OrderByDescending(c => c.Key))
                {
                    // Dates where every value is empty produce no row, so the odd/even striping
                    // counts only rows that are written.
                    if (item.Count(c => !string.IsNullOrEmpty(c["value"])) == 0)
                    {
                        continue;
                    }

                    ExcelRange = ExcelSheet.Range[$"A{currentRow}", $"{GetExcelColumnName(lastIndexId)}{currentRow}"];
                    ExcelRange.Style = isOddRow ? CellStyleHelper.GetTypeOneStyle() : CellStyleHelper.GetTypeTwoStyle();
                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    ExcelRange.NumberFormat = CellFormat.ToAnyString();

                    var dateVal = item.Key;

                    ExcelRange = ExcelSheet.Range[$"A{currentRow}"];
                    ExcelRange.NumberFormat = CellFormat.ToDate("DD/MM/YYYY");
                    ExcelRange.Value2 = Utils.UnixTimeStampToMySqlFormat(dateVal);

                    foreach (var i in item)
                    {
                        var val = i["value"];
                        var typeId = i["type_id"];

                        if (!string.IsNullOrEmpty(val) && int.TryParse(typeId, out int typeIdVal))
                        {
                            // A type_id that is not a key of indexNamesDictionary has no column
                            // and makes this lookup throw; a type_id that is not an integer is
                            // skipped.
                            ExcelRange = ExcelSheet.Range[$"{GetExcelColumnName(_indexIdColumnMap[typeIdVal])}{currentRow}"];
                            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            ExcelRange.NumberFormat = CellFormat.ToFixedNumeric(2);
                            ExcelRange.Value2 = Utils.ToDoubleString(val);
                        }
                    }

                    isOddRow = !isOddRow;
                    currentRow++;
                }
            }
            else
            {
                Logger.Instance.Debug("Данные для обновления архива по индексу не найдены");
            }

            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по архиву индекса");
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Places the date in column 1 and each index in the next column, in dictionary order. For
        /// example, keys 7, 3 and 12 map to columns 2, 3 and 4, and the method returns 4. With no
        /// indices it returns 1. Each index column is set to width 15, and the titles go to row 6.
        /// </summary>
        private int UpdateTitle(Dictionary<int, string> indexNamesDictionary)
        {
            var columnWidth = new Dictionary<int, float>();
            _indexIdColumnMap = new Dictionary<int, int>();
            _listOfTitles = new List<string>
            {
                _i18NDictionary.GetTranslation("date")
            };

            var counter = 1;

            foreach (var indexName in indexNamesDictionary)
            {
                counter++;

                _indexIdColumnMap[indexName.Key] = counter;
                _listOfTitles.Add(indexName.Value);
                columnWidth[counter] = 15;
            }

            SetColumnWidth(columnWidth);
            SetContentTitleFields(_listOfTitles, 6);

            return counter;
        }
        #endregion
    }
}
