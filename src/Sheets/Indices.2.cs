/*
 * Builds a worksheet of index values as a table, with one column per distinct date and one row per
 * written value. ProcessIndicesLastValue prepares the sheet and writes the title on the calling
 * thread. It then hands the rows and the semicolon-separated group ids to ProcessIndicesTask on a
 * thread-pool task and returns without waiting. The task clears old data from row 4 down and
 * collects the distinct dates of items with a non-zero value. It writes those dates newest first
 * as headers in row 4, then writes rows grouped by index group from row 5 with alternating styles.
 * PrepareSheetAfterLoading ends the load on both the normal and the failing path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Листы, связанные с функционалом индексов
    /// </summary>
    public sealed class Indices : Includes.Main
    {
        /// <summary>
        /// Создаём экземпляр объекта
        /// </summary>
        public Indices()
        {
            // The translation dictionary is keyed by the runtime type name, which is Indices here.
            // Both the title and the index header cell are looked up in it with the sheet's
            // language.
            _i18NDictionary = new Dictionary(GetType().Name);

            AddSheet(nameof(Sheet.GalnerelIndices));
        }

        /// <summary>
        /// Настройки ширина ячейки
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>
        {
            42.0F,
            15.0F,
            34.5F
        };

        /// <summary>
        /// Настройки высота ячейки
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>
        {
            15.0F,
            15.0F,
            10.5F
        };

        /// <summary>
        /// Установка данных в заголовке
        /// </summary>
        protected override void SetContentHeader()
        {
            // The base header is written first, then cell A3 gets the translated title in header
            // style, which is why data clearing starts at row 4.
            base.SetContentHeader();

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("title", Sheet.GalnerelIndices.Language);
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
        }

        /// <summary>
        /// Обработка последних значений по индексу
        /// </summary>
        /// <param name="listOfIndicesLastValueItems">Список индексов</param>
        /// <param name="groupsId">Список групп индексов</param>
        public void ProcessIndicesLastValue(List<Dictionary<string, string>> listOfIndicesLastValueItems,
            string groupsId)
        {
            // Preparation and the title run synchronously before the task starts, so the header is
            // in place even if the background work fails.
            PrepareSheetBeforeLoading();
            SetContentHeader();

            // The task is not awaited, so the method returns at once. Any exception from the work,
            // such as a bad id or a missing key, is logged by its message only, and
            // PrepareSheetAfterLoading is still called.
            Task.Run(() =>
            {
                try
                {
                    ProcessIndicesTask(listOfIndicesLastValueItems, groupsId);
                }
                catch (Exception e)
                {
                    Logger.Instance.Debug("Ошибка в потоке обновления данных по индексу", e.Message);
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Обработка данных в потоке
        /// </summary>
        /// <param name="listOfIndicesLastValueItems">Список индексов</param>
        /// <param name="groupsId">Список групп индексов</param>
        private void ProcessIndicesTask(List<Dictionary<string, string>> listOfIndicesLastValueItems, string groupsId)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по индексу");

            // делаем разворот, чтобы вывод был в обратном порядке
            var groupIndicesList = groupsId.Split(';').Reverse();

            // удаляем существующие значения до колонки AZ, так как нет способа узнать кол-во колонок в Excel
            var lastRow = GetLastRow();
            // Rows 1 to 3 hold the header, so nothing is cleared when the last used row is above
            // row 4.
            if (lastRow >= 4) CleanRange(ExcelSheet.Range[$"A4", $"AZ{lastRow}"]);

            // формируем массив индексов по группам, чтобы было легче обрабатывать данные по ним, на тот случай, если колонки будут двигать местами
            var dictionaryColumnsNames = new Dictionary<long, string>();

            var datesList = new List<long>();

            var dictionaryOfIndices = new Dictionary<int, List<int>>();

            var currentColumn = 2;

            // получаем уникальные группы индексов
            foreach (var groupIndex in groupIndicesList)
            {
                // Every segment must parse as an int, so an empty segment, for example from a
                // trailing semicolon, throws and ends the task. A repeated id just resets the same
                // key to a new empty list.
                var groupIndexId = int.Parse(groupIndex);

                dictionaryOfIndices[groupIndexId] = new List<int>();
            }

            if (listOfIndicesLastValueItems.Count > 0)
            {
                // получаем уникальные даты у каждой группы индексов
                foreach (var lastValueItem in listOfIndicesLastValueItems)
                    if (lastValueItem.ContainsKey(Database.Field.Date) &&
                        lastValueItem.ContainsKey(Database.Field.Value) && lastValueItem[Database.Field.Value] != "0")
                    {
                        // Only items that have Date and Value keys and whose value is not the
                        // string "0" take part here. IndexGroupId and TypeId must also be present,
                        // and the group must be one listed in groupsId, or the lookups on these
                        // lines throw.
                        var groupIndexId = int.Parse(lastValueItem[Database.Field.IndexGroupId]);
                        var typeId = int.Parse(lastValueItem[Database.Field.TypeId]);
                        var date =
                            DateTime.Parse(Utils.UnixTimeStampToMySqlFormat(lastValueItem[Database.Field.Date]));

                        // Dates are compared by ticks, so items on the same date share one column,
                        // and the type id is recorded only for the item that first brings in a
                        // date.
                        if (!datesList.Contains(date.Ticks))
                        {
                            dictionaryOfIndices[groupIndexId].Add(typeId);

                            datesList.Add(date.Ticks);

                            currentColumn++;
                        }
                    }
            }

            // сортируем и определяем кол-во дат
            datesList = datesList.OrderByDescending(x => x).ToList();

            // в колонках с данными, которые будут добавлены
            currentColumn = 2; // B, 2-я колонка, начало данных по индексу

            // Row 4 carries the index label and the date headers, and data rows start right below
            // it at row 5.
            const int rowNumberToStart = 4;

            // устанавливаем заголовок
            if (datesList.Count > 0)
            {
                ExcelRange = ExcelSheet.Range[$"A{rowNumberToStart}"];
                ExcelRange.Value2 = _i18NDictionary.GetTranslation("index", Sheet.GalnerelIndices.Language);
                ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                ExcelRange.WrapText = true;

                // добавляем ячейки для дат
                foreach (var date in datesList)
                {
                    var dt = new DateTime(date);

                    // Because datesList is sorted descending, the newest date lands in column 2
                    // and each older date goes one column further right. dictionaryColumnsNames
                    // maps the ticks back to that column for the value pass, and since the dates
                    // are unique, Add never meets a duplicate key.
                    var colName = GetExcelColumnName(currentColumn);

                    dictionaryColumnsNames.Add(date, colName);

                    ExcelRange = ExcelSheet.Range[$"{colName}{rowNumberToStart}"];
                    ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                    ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    ExcelRange.NumberFormat = CellFormat.ToDate();
                    ExcelRange.Value2 = dt.ToString("dd.MM.yyyy");

                    // ширина в колонки с датами
                    ExcelRange.ColumnWidth = 15;

                    currentColumn++;
                }
            }

            var rowNumberFrom = rowNumberToStart + 1;
            var index = 0;

            // With no dates, the row styling below covers column A alone.
            var lastColumnName = dictionaryColumnsNames.Count > 0 ? dictionaryColumnsNames.Last().Value : "A";

            if (listOfIndicesLastValueItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления информации по индексу найдены, обрабатываем");

                // The outer loop over groups and the inner scan of all items keep each group's
                // rows together, and every item is scanned once per group.
                foreach (var dictionaryOfIndice in dictionaryOfIndices)
                {
                    foreach (var lastValueItem in listOfIndicesLastValueItems)
                    {
                        if (lastValueItem.ContainsKey(Database.Field.Value) && lastValueItem.ContainsKey(Database.Field.TypeId))
                        {
                            // The check above covers only Value and TypeId. A missing
                            // IndexGroupId, Type or Date key throws here, outside the inner try,
                            // and ends the whole task through the caller's catch.
                            var groupIndexId = int.Parse(lastValueItem[Database.Field.IndexGroupId]);
                            var type = lastValueItem[Database.Field.Type];
                            var value = lastValueItem[Database.Field.Value];
                            var date = Utils.UnixTimeStampToMySqlFormat(lastValueItem[Database.Field.Date]);

                            if (dictionaryOfIndice.Key == groupIndexId)
                            {
                                // устанавливаем стили для строки с данными
                                ExcelRange = ExcelSheet.Range[$"A{rowNumberFrom}", $"{lastColumnName}{rowNumberFrom}"];

                                // The row is styled before the value checks, and rowNumberFrom
                                // advances only after a write, so a skipped item restyles the same
                                // pending row instead of using it up. index is not reset between
                                // groups, so written rows alternate across the whole sheet: rows 5
                                // and 7 get the first style, rows 6 and 8 the second.
                                if (index == 0) ExcelRange.Style = CellStyleHelper.GetTypeOneStyle();
                                else ExcelRange.Style = CellStyleHelper.GetTypeTwoStyle();

                                ExcelRange.NumberFormat = CellFormat.ToAnyString();

                                // добавляем тип 
                                ExcelRange = ExcelSheet.Range[$"A{rowNumberFrom}"];

                                try
                                {
                                    var currDate = DateTime.Parse(date);

                                    // A value is written only if it is non-empty, not "0" and its
                                    // date has a column. Every item that passed the first pass
                                    // meets this, so each such item gets its own row, with its
                                    // type in column A and its value under its date. For example,
                                    // an item of type X on the second-newest date fills A5 with X
                                    // and the second date column of row 5 with its value.
                                    if (value != string.Empty && value != "0" && value != null &&
                                        dictionaryColumnsNames.ContainsKey(currDate.Ticks))
                                    {
                                        ExcelRange.Value2 = type;

                                        // добавляем значение в ячейку с точкой
                                        var dateColumn = dictionaryColumnsNames[currDate.Ticks];

                                        ExcelRange = ExcelSheet.Range[$"{dateColumn}{rowNumberFrom}"];
                                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                        ExcelRange.NumberFormat = CellFormat.ToFixedNumeric();
                                        ExcelRange.Value2 = Utils.ToDoubleString(value);

                                        ExcelSheet.Columns["A"].AutoFit();

                                        index = index == 0 ? 1 : 0;

                                        rowNumberFrom++;
                                    }
                                }
                                catch (Exception)
                                {
                                    // A date that DateTime.Parse rejects, or any Excel error while
                                    // writing, skips only this item and logs its type.
                                    Logger.Instance.Debug("Ошибка конвертации даты для столбца", type);
                                }
                            }
                        }
                    }
                }
            }

            // This call is reached only when the task finishes normally; on an exception, the
            // caller's catch makes the call instead.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по индексу");
        }
    }
}
