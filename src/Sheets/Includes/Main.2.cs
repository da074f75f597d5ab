/*
 * Serves as the abstract base for add-in worksheets in Excel. AddSheet finds or creates the target
 * worksheet, and for a new sheet it can lock the Excel UI and lay out the grid, logo, support
 * header and subclass titles. Data rows are then streamed through a pagination buffer:
 * PaginationInitialize sets the state, PaginationSetValueForColumn and PaginationAddStyleForRow
 * fill the current row, and PaginationNextItem writes finished batches. PaginationApplyStyles and
 * PaginationApplyFormatting style the written rows afterwards, and PrepareSheetAfterLoading
 * unlocks the UI. Most methods share ExcelSheet, the scratch ExcelRange and the pagination option
 * dictionary, and the pagination calls throw until PaginationInitialize has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ZenteVex.Forms;
using ZenteVex.I18N;
using ZenteVex.Menu;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets.Includes
{
    /// <summary>
    /// Основной класс
    /// </summary>
    public abstract class Main
    {
        /// <summary>
        /// Словарь
        /// </summary>
        protected I18N.Dictionary _i18NDictionary;

        /// <summary>
        /// Workbook
        /// </summary>
        protected Workbook ExcelWorkBook { get; private set; }

        /// <summary>
        /// Worksheet
        /// </summary>
        protected Worksheet ExcelSheet { get; private set; }

        /// <summary>
        /// Worksheet (VSTO)
        /// </summary>
        protected Microsoft.Office.Tools.Excel.Worksheet VstoSheet { get; private set; }

        /// <summary>
        /// Range
        /// </summary>
        protected Range ExcelRange;

        /// <summary>
        /// Название лого-файла
        /// </summary>
        private const string LogoFileName = "DalbetraAddInLogo.png";

        /// <summary>
        /// Был ли создан лого-файл
        /// </summary>
        private bool _isLogoFileInit;

        /// <summary>
        /// Флаг видимости формы "Ожидание..."
        /// </summary>
        private bool _loadingFormIsVisible;

        /// <summary>
        /// Текущий тип для стиля рядка
        /// </summary>
        private int _currentStyleType;

        /// <summary>
        /// Стили для рядков
        /// </summary>
        private Dictionary<int, List<int>> _paginationRowsStyles;

        /// <summary>
        /// Опции пагинации
        /// </summary>
        private Dictionary<string, int> _paginationOptions;

        /// <summary>
        /// Вывод строк пагинации
        /// </summary>
        private object[,] _paginationRowsData;

        /// <summary>
        /// Необходимые колонки в объединении строк
        /// </summary>
        private Dictionary<string, string> _columnsForMerging;

        /// <summary>
        /// Необходимые колонки для форматирования
        /// </summary>
        private Dictionary<ColumnFormattingType, List<string>> _columnsForFormatting;

        /// <summary>
        /// Необходимые колонки для форматирования с параметрами
        /// </summary>
        private Dictionary<ColumnFormattingType, Dictionary<string, int>> _columnsForFormattingWithParameters;

        /// <summary>
        /// Список настроек полей
        /// </summary>
        private List<FieldSettings> _listFieldSettings;

        /// <summary>
        /// Helper для установки стилей для ячеек
        /// </summary>
        protected CellStyle CellStyleHelper;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected Main()
        {
            // A freshly built object has null fields, so each of these blocks runs once per
            // instance. The dictionary gets the runtime type name, which is the derived class name
            // rather than Main.
            if (_i18NDictionary == null)
            { // Делаем это единожды
                _i18NDictionary = new I18N.Dictionary(GetType().Name);
            }

            if (CellStyleHelper == null)
            { // Делаем это единожды
                CellStyleHelper = new CellStyle();
                // Styles are collected here before any Get*Style call. SetContentHeader,
                // SetContentTitleFields, SetTitle and PaginationApplyStyles all depend on this
                // helper being ready.
                CellStyleHelper.CollectGalnerelStyles();
            }
        }

        /// <summary>
        /// Подготавливаем содержимое страницы
        /// </summary>
        protected virtual void PrepareInterface()
        {
            // Вывод ширины столбцов
            if (ListCellsWidth != null && ListCellsWidth.Count > 0)
            {
                // List index i becomes 1-based column i+1. For example, widths [10, -1, 20] give
                // {1: 10, 3: 20}, so column B keeps its current width.
                var cells = new Dictionary<int, float>();
                for (var i = 0; i < ListCellsWidth.Count; i++)
                {
                    // Negative entries mean "leave this column as is". Zero is not negative, so it
                    // is passed through to Excel.
                    if (ListCellsWidth[i] >= 0)
                    {
                        cells.Add(i + 1, ListCellsWidth[i]);
                    }
                }
                SetColumnWidth(cells);
            }

            // Вывод высоты строк
            if (ListCellsHeight != null && ListCellsHeight.Count > 0)
            {
                // Rows use the same mapping as columns: index i becomes row i+1, and negative
                // heights are skipped.
                var cells = new Dictionary<int, float>();
                for (var i = 0; i < ListCellsHeight.Count; i++)
                {
                    if (ListCellsHeight[i] >= 0)
                    {
                        cells.Add(i + 1, ListCellsHeight[i]);
                    }
                }
                SetRowHeight(cells);
            }

            // Вывод заголовков таблицы
            if (ArraySheetTitlesKeys != null && ArraySheetTitlesKeys.Length > 0)
            {
                // Keys are always translated with the Russian language here. The translated titles
                // are written from column A (index 1) on the row given by SheetTitleRowIndex.
                var translateTitles = _i18NDictionary.GetTranslation(ELanguage.Russian, ArraySheetTitlesKeys);
                SetContentTitleFields(translateTitles, SheetTitleRowIndex, 1);
            }
        }

        /// <summary>
        /// Список ширины колонок
        /// </summary>
        protected virtual List<float> ListCellsWidth
        {
            // Null makes PrepareInterface skip the width step. A subclass overrides this to supply
            // widths in column order.
            get { return null; }
        }

        /// <summary>
        /// Список высоты строк
        /// </summary>
        protected virtual List<float> ListCellsHeight
        {
            // Null makes PrepareInterface skip the height step. Entries are heights in row order,
            // starting from row 1.
            get { return null; }
        }

        /// <summary>
        /// Массив с заголовками страниц
        /// </summary>
        protected virtual string[] ArraySheetTitlesKeys
        {
            // Holds translation keys, not display text; they pass through the dictionary before
            // being written. Null or empty skips the title row.
            get { return null; }
        }

        /// <summary>
        /// Номер ряда, в котором выводятся заголовки страницы
        /// </summary>
        protected virtual int SheetTitleRowIndex
        {
            // A subclass that supplies ArraySheetTitlesKeys also overrides this with the 1-based
            // row to write the titles into.
            get { return 0; }
        }

        /// <summary>
        /// Блок с контактом тех. поддержки
        /// </summary>
        protected virtual Range HeaderContactBlock
        {
            // SetContentHeader writes the translated support caption into this cell. A subclass
            // can override it to move the caption.
            get { return ExcelSheet.Range["C1"]; }
        }

        /// <summary>
        /// Блок с почтой тех. поддержки
        /// </summary>
        protected virtual Range HeaderMailBlock
        {
            // SetContentHeader writes the mail address and its hyperlink into this cell.
            get { return ExcelSheet.Range["D1"]; }
        }

        /// <summary>
        /// Выводим текст в хедере (строка с тех. поддержкой)
        /// </summary>
        protected virtual void SetContentHeader()
        {
            ExcelRange = HeaderContactBlock;
            // Looks up the "support" key. If no dictionary exists, an empty string is written
            // instead, so the cell is still styled.
            ExcelRange.Value2 = _i18NDictionary != null ? _i18NDictionary.GetTranslation("support") : string.Empty;
            ExcelRange.Style = CellStyleHelper.GetTypeOneStyle();
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
            ExcelRange.WrapText = true;

            ExcelRange = HeaderMailBlock;
            // The displayed text and the mailto hyperlink carry the same address. The font is set
            // directly here rather than through a collected style.
            ExcelRange.Value2 = "pro@galnerel.info";
            ExcelRange.Hyperlinks.Add(ExcelRange, "mailto:pro@galnerel.info");
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            ExcelRange.Font.Name = "Tahoma";
            ExcelRange.Font.Size = 8;
            ExcelRange.Font.Underline = true;
        }

        /// <summary>
        /// Выводим заголовки (выше таблицы)
        /// </summary>
        /// <param name="listOfTitles">Список заголовков</param>
        /// <param name="rowIndex">Номер ряда</param>
        /// <param name="startColumnIndex">Номер колонки, с которой начинать вывод</param>
        protected virtual void SetContentTitleFields(List<string> listOfTitles, int rowIndex, int startColumnIndex = 1)
        {
            // Builds the span of titles. For example, startColumnIndex 1, three titles and row 5
            // give "A5" to "C5".
            var startPosition = GetExcelColumnName(startColumnIndex) + rowIndex;
            var endPosition = GetExcelColumnName(listOfTitles.Count + startColumnIndex - 1) + rowIndex;

            ExcelRange = ExcelSheet.Range[
                startPosition,
                endPosition
            ];
            // The title style and wrapping go on the whole span at once, before any cell gets its
            // value.
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;

            for (var i = 0; i < listOfTitles.Count; i++)
            {
                // Titles are written cell by cell, in list order, from the start column
                // rightwards.
                ExcelRange = ExcelSheet.Range[GetExcelColumnName(startColumnIndex + i) + rowIndex];
                ExcelRange.Value2 = listOfTitles[i];
            }
        }

        /// <summary>
        /// Есть ли форматирование у колонки
        /// </summary>
        /// <param name="columnFormattingType">Тип форматирования</param>
        /// <param name="columnName">Колонка в Excel</param>
        /// <returns></returns>
        protected bool IsExistsFormattingInColumn(ColumnFormattingType columnFormattingType, string columnName)
        {
            // A column counts as formatted if it appears in the plain list for that type.
            if (_columnsForFormatting != null &&
                _columnsForFormatting.ContainsKey(columnFormattingType) &&
                _columnsForFormatting[columnFormattingType].Contains(columnName)
            )
            {
                return true;
            }

            // A column also counts if it appears in the parameter store for that type. There it is
            // keyed by column letter, with a length value.
            if (_columnsForFormattingWithParameters != null &&
                _columnsForFormattingWithParameters.ContainsKey(columnFormattingType) &&
                _columnsForFormattingWithParameters[columnFormattingType].ContainsKey(columnName)
            )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Установить настройки полей
        /// </summary>
        /// <param name="listFieldSettings">Список настроек полей</param>
        protected void SetFieldSettings(List<FieldSettings> listFieldSettings)
        {
            _listFieldSettings = listFieldSettings;
        }

        /// <summary>
        /// Устанавливаем необходимые форматирования
        /// </summary>
        /// <param name="columnFormattingType">Тип форматирования</param>
        /// <param name="columns">Необходимые колонки для форматирования</param>
        protected void SetFormattingForColumns(ColumnFormattingType columnFormattingType, List<string> columns)
        {
            // The store is created lazily on the first call.
            if (_columnsForFormatting == null)
            {
                _columnsForFormatting = new Dictionary<ColumnFormattingType, List<string>>();
            }

            if (!_columnsForFormatting.ContainsKey(columnFormattingType))
            {
                _columnsForFormatting.Add(columnFormattingType, new List<string>());
            }
            
            // The caller's list replaces any earlier list for this type, so repeated calls do not
            // accumulate. The list reference itself is kept, so later changes the caller makes to
            // it show up here.
            _columnsForFormatting[columnFormattingType] = columns;
        }

        /// <summary>
        /// Устанавливаем необходимые форматирования с дополнительными параметрами
        /// </summary>
        /// <param name="columnFormattingType">Тип форматирования</param>
        /// <param name="columnsWithParameters">Необходимые колонки с дополнительными параметрам (необходимая длина строки)</param>
        protected void SetFormattingForColumnsWithParameters(ColumnFormattingType columnFormattingType, Dictionary<string, int> columnsWithParameters)
        {
            // The parameter store is created lazily, as the plain store is.
            if (_columnsForFormattingWithParameters == null)
            {
                _columnsForFormattingWithParameters = new Dictionary<ColumnFormattingType, Dictionary<string, int>>();
            }

            if (!_columnsForFormattingWithParameters.ContainsKey(columnFormattingType))
            {
                _columnsForFormattingWithParameters.Add(columnFormattingType, new Dictionary<string, int>());
            }
            
            // The caller's dictionary replaces the earlier one for this type. It maps a column
            // letter to a length, which PaginationApplyFormatting reads for the Numeric format.
            _columnsForFormattingWithParameters[columnFormattingType] = columnsWithParameters;
        }

        /// <summary>
        /// Устанавливаем необходимые колонки для объединения
        /// </summary>
        /// <param name="columnsForMerging">Объединяемые колонки</param>
        protected void SetMergingForColumns(Dictionary<string, string> columnsForMerging)
        {
            // Each entry maps the first column letter of a span to its last column letter, for
            // example "B" to "D". PaginationApplyFormatting and PaginationApplyMerge read it, and
            // a null or empty map turns merging off.
            _columnsForMerging = columnsForMerging;
        }

        /// <summary>
        /// Очистим колонки
        /// </summary>
        protected void ClearColumnsSettings()
        {
            // Stores are reset to empty rather than null. Field settings go back to null, so the
            // next PaginationApplyFormatting uses the dictionary-based path.
            _columnsForMerging = new Dictionary<string, string>();
            _columnsForFormatting = new Dictionary<ColumnFormattingType, List<string>>();
            _columnsForFormattingWithParameters = new Dictionary<ColumnFormattingType, Dictionary<string, int>>();
            _listFieldSettings = null;
        }
        
        /// <summary>
        /// Применять форматирование к строкам
        /// </summary>
        protected void PaginationApplyFormatting()
        {
            Logger.Instance.Debug("Применяем форматирование к строкам", "Start");

            // Needs PaginationInitialize first, because startRow and lastColumn come from the
            // options.
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Formatting covers every row from startRow to the last row of UsedRange, so rows
            // written in earlier batches are included.
            var lastRow = GetLastRow();
            // One try covers the whole column loop. An exception in one column is logged and the
            // remaining columns are left unformatted.
            try
            {
                // Walks columns 1 to lastColumn by letter, so each column in the options range is
                // visited, not only the written ones.
                for (var iCol = 1; iCol <= _paginationOptions["lastColumn"]; iCol++)
                {
                    var needleCol = GetExcelColumnName(iCol);
                    ExcelRange = ExcelSheet.Range[needleCol + _paginationOptions["startRow"], needleCol + lastRow];

                    if (_columnsForMerging != null && _columnsForMerging.Count > 0 && _columnsForMerging.ContainsKey(needleCol))
                    {
                        // For a merge start column, the range is widened to the partner column, so
                        // the format covers the whole merged block.
                        ExcelRange = ExcelSheet.Range[needleCol + _paginationOptions["startRow"], _columnsForMerging[needleCol] + lastRow];
                    }

                    // When field settings exist, they fully replace the dictionary-based rules,
                    // and the two paths never mix for a call.
                    if (_listFieldSettings != null)
                    {
                        // Column iCol reads settings entry iCol-1. Columns past the end of the
                        // list get no formatting at all.
                        if (iCol <= _listFieldSettings.Count)
                        {
                            var fieldSetting = _listFieldSettings[iCol - 1];
                            // Formats is null when FieldSettings got no formats, so an empty list
                            // is used and the column is skipped.
                            foreach (var format in fieldSetting.Formats ?? new List<ColumnFormattingType>())
                            {
                                int fixedNumericLength;

                                // FixedNumericLength and MinimumNumericLength have no case here.
                                // Listing them in Formats therefore changes nothing.
                                switch (format)
                                {
                                    case ColumnFormattingType.Center:
                                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                        break;

                                    case ColumnFormattingType.AutoSize:
                                        // AutoFit works on the entire sheet column, not just the
                                        // data rows, so header cells also affect the width.
                                        ExcelRange.EntireColumn.AutoFit();
                                        break;

                                    case ColumnFormattingType.Date:
                                        ExcelRange.NumberFormat = CellFormat.ToDate();
                                        break;

                                    case ColumnFormattingType.Numeric:
                                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;

                                        // Precedence runs fixed length first, then max plus
                                        // minimum, then minimum alone, then a minimum of 1. Each
                                        // branch breaks after the first match.
                                        if (fieldSetting.FixedNumericLength != null)
                                        { // Фиксированная длина
                                            ExcelRange.NumberFormat = CellFormat.ToFixedNumeric(fieldSetting.FixedNumericLength.Value);
                                            break;
                                        }

                                        if (fieldSetting.MaxNumericLength != null && fieldSetting.MinimumNumericLength != null)
                                        { // Максимальная длина + минимальная длина
                                            ExcelRange.NumberFormat = CellFormat.ToNumeric(fieldSetting.MaxNumericLength.Value, fieldSetting.MinimumNumericLength.Value);
                                            break;
                                        }

                                        if (fieldSetting.MinimumNumericLength != null)
                                        { // Минимальная длина
                                            ExcelRange.NumberFormat = CellFormat.ToMinimumNumeric(fieldSetting.MinimumNumericLength.Value);
                                            break;
                                        }

                                        // Numeric with no lengths set falls back to a minimum
                                        // length of 1.
                                        ExcelRange.NumberFormat = CellFormat.ToMinimumNumeric(1);
                                        break;

                                    case ColumnFormattingType.IntNumeric:
                                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                        ExcelRange.NumberFormat = CellFormat.ToIntNumeric();
                                        break;

                                    case ColumnFormattingType.Time:
                                        ExcelRange.NumberFormat = CellFormat.ToTime();
                                        break;

                                    case ColumnFormattingType.Percents:
                                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;

                                        // Digits after the decimal point come from
                                        // FixedNumericLength and default to 1.
                                        fixedNumericLength = fieldSetting.FixedNumericLength.HasValue ? fieldSetting.FixedNumericLength.Value : 1;
                                        // A negative minimum selects an explicitly signed format.
                                        // For example, fixed length 2 builds "0.00" and gives
                                        // "+0.00%;-0.00%;0%", so zero shows as 0% with no sign.
                                        if (fieldSetting.MinimumNumericLength != null && fieldSetting.MinimumNumericLength.Value < 0)
                                        {
                                            var precentsString = "0.";
                                            for (var i = 0; i < fixedNumericLength; i++)
                                            {
                                                precentsString += "0";
                                            }

                                            ExcelRange.NumberFormat = "+" + precentsString + "%;-" + precentsString + "%;0%";
                                        }
                                        else
                                        {
                                            // For a non-negative or missing minimum, the helper
                                            // percent format is used with the same digit count.
                                            ExcelRange.NumberFormat = ExcelRange.NumberFormat = CellFormat.ToPercent(fixedNumericLength);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    else if (_columnsForFormatting != null)
                    {
                        // Rules are checked in a fixed order: Center, Date, Time, Percents,
                        // Numeric, then AutoSize. A column listed under several number formats
                        // keeps the one assigned last.
                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.Center) && _columnsForFormatting[ColumnFormattingType.Center].Contains(needleCol))
                        {
                            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }

                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.Date) && _columnsForFormatting[ColumnFormattingType.Date].Contains(needleCol))
                        {
                            ExcelRange.NumberFormat = CellFormat.ToDate();
                        }

                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.Time) && _columnsForFormatting[ColumnFormattingType.Time].Contains(needleCol))
                        {
                            ExcelRange.NumberFormat = CellFormat.ToTime();
                        }

                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.Percents) && _columnsForFormatting[ColumnFormattingType.Percents].Contains(needleCol))
                        {
                            // This path always uses two signed decimals, unlike the field-settings
                            // path, where the digits are configurable.
                            ExcelRange.NumberFormat = "+0.00%;-0.00%;0%";
                            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        }

                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.Numeric) && _columnsForFormatting[ColumnFormattingType.Numeric].Contains(needleCol))
                        {
                            var format = string.Empty;
                            // Precedence runs fixed length from the parameter store, then minimum
                            // length from the parameter store, then IntNumeric membership, then a
                            // minimum of 1.
                            if (_columnsForFormattingWithParameters != null && _columnsForFormattingWithParameters.ContainsKey(ColumnFormattingType.FixedNumericLength) && _columnsForFormattingWithParameters[ColumnFormattingType.FixedNumericLength].ContainsKey(needleCol))
                            {
                                format = CellFormat.ToFixedNumeric(_columnsForFormattingWithParameters[ColumnFormattingType.FixedNumericLength][needleCol]);
                            }
                            else if (_columnsForFormattingWithParameters != null && _columnsForFormattingWithParameters.ContainsKey(ColumnFormattingType.MinimumNumericLength) && _columnsForFormattingWithParameters[ColumnFormattingType.MinimumNumericLength].ContainsKey(needleCol))
                            {
                                format = CellFormat.ToMinimumNumeric(_columnsForFormattingWithParameters[ColumnFormattingType.MinimumNumericLength][needleCol]);
                            }
                            else if (_columnsForFormatting.ContainsKey(ColumnFormattingType.IntNumeric) && _columnsForFormatting[ColumnFormattingType.IntNumeric].Contains(needleCol))
                            {
                                format = CellFormat.ToIntNumeric();
                            }
                            else
                            {
                                format = CellFormat.ToMinimumNumeric(1);
                            }

                            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            ExcelRange.NumberFormat = format;
                        }

                        // AutoSize is checked last, so the width is fitted after the number
                        // formats are set.
                        if (_columnsForFormatting.ContainsKey(ColumnFormattingType.AutoSize) && _columnsForFormatting[ColumnFormattingType.AutoSize].Contains(needleCol))
                        {
                            ExcelRange.EntireColumn.AutoFit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller continues and the finish
                // message is still logged.
                Logger.Instance.Error(ex.ToString());
            }

            Logger.Instance.Debug("Успешно применили форматирование к строкам", "Finish");
        }
        
        /// <summary>
        /// Инициализируем пагинацию
        /// </summary>
        /// <param name="itemsCount">Кол-во всего данных</param>
        /// <param name="startRow">Стартовая строка</param>
        /// <param name="startColumn">Стартовая колонка</param>
        /// <param name="lastColumn">Последняя колонка</param>
        /// <param name="outputRowCount">Кол-во строк для вывода за раз</param>
        protected void PaginationInitialize(int itemsCount, int startRow, int startColumn, int lastColumn, int outputRowCount = 100)
        {
            Logger.Instance.Debug("Инициализируем пагинацию");

            // itemsCount is the total to process, processedItems counts consumed items, and
            // resetCounter is the buffer row being filled. lastWriteRow is the first sheet row of
            // the pending batch, and currentRow is the sheet row of the item being filled.
            _paginationOptions = new Dictionary<string, int>
            {
                ["itemsCount"] = itemsCount,
                ["processedItems"] = 0,
                ["resetCounter"] = 0,
                ["outputRowCount"] = outputRowCount,
                ["startColumn"] = startColumn,
                ["lastColumn"] = lastColumn,
                ["firstColumn"] = 1,
                ["startRow"] = startRow,
                ["lastWriteRow"] = startRow,
                ["currentRow"] = startRow
            };

            // The buffer has outputRowCount+1 rows and lastColumn columns. Buffer column c lands
            // in sheet column c+1 when it is flushed.
            _paginationRowsData = new object[outputRowCount + 1, lastColumn];
            _paginationRowsStyles = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Устанавливаем значение в пагинации
        /// </summary>
        /// <param name="columnNumber">Колонка куда вставляем</param>
        /// <param name="value">Значение</param>
        protected void PaginationSetValueForColumn(int columnNumber, string value = "")
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Writes into the buffer row of the current item. columnNumber is a 0-based buffer
            // column, so 0 is sheet column A, and the default value is an empty string.
            _paginationRowsData[_paginationOptions["resetCounter"], columnNumber] = value;
        }

        /// <summary>
        /// Пропускаем результат под индексом (расходуем его)
        /// </summary>
        protected void PaginationSkipItem()
        {
            // Consumes an item without using a buffer row or a sheet row, so only processedItems
            // moves.
            PaginationNextItem(true);
        }

        /// <summary>
        /// Переходим к следующему результату
        /// </summary>
        protected void PaginationNextItem(bool skipItem = false)
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // A skipped item leaves resetCounter and currentRow alone, so the next real item
            // reuses the same buffer row and sheet row.
            if (!skipItem)
            {
                _paginationOptions["resetCounter"]++;
            }
            _paginationOptions["processedItems"]++;

            // The batch is flushed when the buffer is full or the last item is consumed. For
            // example, with startRow 10 and outputRowCount 2, the second item raises resetCounter
            // to 2, and rows 10 to 11 are written while currentRow is still 11.
            if (_paginationOptions["resetCounter"] == _paginationOptions["outputRowCount"] || _paginationOptions["processedItems"] >= _paginationOptions["itemsCount"])
            {
                try
                {
                    // The written block runs from lastWriteRow to currentRow and from column 1 to
                    // lastColumn-1. A buffer column beyond that width is not shown on the sheet.
                    Range firstCell = ExcelSheet.Cells[_paginationOptions["lastWriteRow"], _paginationOptions["firstColumn"]];
                    Range lastCell = ExcelSheet.Cells[_paginationOptions["currentRow"], _paginationOptions["lastColumn"] - 1];

                    // Merging runs on the batch rows before the values arrive.
                    PaginationApplyMerge();

                    ExcelRange = ExcelSheet.Range[firstCell, lastCell];
                    // A whole 2D array is assigned in a single call. Buffer rows beyond the range
                    // height, including the spare last row, are not written.
                    ExcelRange.Value = _paginationRowsData;
                    // The batch is set to a text format after writing. PaginationApplyFormatting
                    // can later replace that format per column.
                    ExcelRange.NumberFormat = CellFormat.ToAnyString();
                }

                catch (Exception ex)
                {
                    Logger.Instance.Error(ex.ToString());
                }

                // The counters reset even if the write failed, so a failed batch is dropped rather
                // than retried.
                _paginationOptions["resetCounter"] = 0;
                // The next batch starts on the row after the last item of this one.
                _paginationOptions["lastWriteRow"] = _paginationOptions["currentRow"] + 1;
                // A fresh buffer is allocated so that values from the previous batch cannot leak
                // into the next one.
                _paginationRowsData = new object[_paginationOptions["outputRowCount"] + 1, _paginationOptions["lastColumn"]];
            }

            // currentRow advances only after any flush, so the flushed range ended on the row of
            // the item just finished.
            if (!skipItem)
            {
                _paginationOptions["currentRow"]++;
            }
        }

        /// <summary>
        /// Получаем номер текущей строки
        /// </summary>
        protected int PaginationGetCurrentRowNumber()
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Returns the sheet row that the item now being filled will occupy.
            return int.Parse(_paginationOptions["currentRow"].ToString());
        }

        /// <summary>
        /// Получаем кол-во обработанных пунктов
        /// </summary>
        protected int PaginationGetProcessedItemsCount()
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Skipped items are included in this count, because both skip and next raise
            // processedItems.
            return int.Parse(_paginationOptions["processedItems"].ToString());
        }

        /// <summary>
        /// Получаем кол-во записей для обработки
        /// </summary>
        /// <returns></returns>
        protected int PaginationGetTotalItemsCount()
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Returns the itemsCount given to PaginationInitialize.
            return int.Parse(_paginationOptions["itemsCount"].ToString());
        }

        /// <summary>
        /// Производим объединение строк
        /// </summary>
        private void PaginationApplyMerge()
        {
            // Returns before the initialization check, so with no merge settings it never throws.
            if (_columnsForMerging == null || _columnsForMerging.Count == 0)
            {
                return;
            }

            Logger.Instance.Debug("Мержим колонки в строках", "Start");

            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Areas of a multi-area address are joined with the current culture's list separator,
            // which differs between locales.
            var listSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            // Only the rows of the batch being flushed are merged: lastWriteRow through
            // currentRow.
            var lastWriteRow = _paginationOptions["lastWriteRow"];
            var currentRow = _paginationOptions["currentRow"];

            foreach (var columnMergeItem in _columnsForMerging)
            {
                var excelRangeString = string.Empty;
                var mergeWithExceptionCounter = 0;

                try
                {
                    for (var row = lastWriteRow; row <= currentRow; row++)
                    {
                        // Appends one area per row. For example, key "B", value "D", rows 12 to 13
                        // and separator "," give "B12:D12,B13:D13,".
                        excelRangeString += columnMergeItem.Key + row + ":" + columnMergeItem.Value + row + listSeparator;

                        // The counter is checked before it increments, so a batch is sent on every
                        // 16th row, keeping each address string to 16 areas.
                        if (mergeWithExceptionCounter++ == 15)
                        { // Слишком много ячеек => выпадает в ошибку => не мержим
                            mergeWithExceptionCounter = 0;

                            // The trailing separator is cut off as a single character before the
                            // string is resolved to a range.
                            excelRangeString = excelRangeString.Substring(0, excelRangeString.Length - 1).Trim();
                            ExcelRange = ExcelSheet.Range[excelRangeString];
                            ExcelRange.Merge();

                            excelRangeString = string.Empty;
                        }
                    }

                    // Rows left over after the last full group of 16 are merged here.
                    if (excelRangeString != string.Empty)
                    {
                        excelRangeString = excelRangeString.Substring(0, excelRangeString.Length - 1).Trim();

                        ExcelRange = ExcelSheet.Range[excelRangeString];
                        ExcelRange.Merge();
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged with the address string, and the loop moves on to the
                    // next column pair.
                    Logger.Instance.Error(ex + Environment.NewLine + "Merge: " + excelRangeString);
                }
            }

            Logger.Instance.Debug("Успешно смержили колонки в строках", "Finish");
        }

        /// <summary>
        /// Применяем в пагинации к колонкам стили
        /// </summary>
        protected void PaginationApplyStyles()
        {
            // Returns early when no row was given a style since PaginationInitialize.
            if (_paginationRowsStyles.Count == 0)
            {
                return;
            }

            Logger.Instance.Debug("Применяем стили к строкам", "Start");

            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            var listSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            // Styles span columns startColumn to lastColumn-1, matching the width of the written
            // block.
            var startColumnWrite = GetExcelColumnName(_paginationOptions["startColumn"]);
            var lastColumnWrite = GetExcelColumnName(_paginationOptions["lastColumn"]-1);

            foreach (var itemStyle in _paginationRowsStyles)
            {
                var styleProcessingCounter = 0;
                var excelRangeString = string.Empty;
                // Style type 1 maps to the second style and type 2 to the fourth style. Type 0 and
                // any other number get the first style.
                var excelStyle = CellStyleHelper.GetTypeOneStyle();
                if (itemStyle.Key == 1)
                {
                    excelStyle = CellStyleHelper.GetTypeTwoStyle();
                }
                if (itemStyle.Key == 2)
                {
                    excelStyle = CellStyleHelper.GetTypeFourStyle();
                }

                try
                {
                    foreach (var row in itemStyle.Value)
                    {
                        // Each recorded row adds one full-width area. For example, columns A to F
                        // on row 12 give "A12:F12" plus a separator.
                        excelRangeString += startColumnWrite + row + ":" + lastColumnWrite + row + listSeparator;

                        // Rows are sent in batches of 16 areas, counted the same way as in
                        // PaginationApplyMerge.
                        if (styleProcessingCounter++ == 15)
                        { // Слишком много ячеек => выпадает в ошибку => не мержим
                            styleProcessingCounter = 0;

                            excelRangeString = excelRangeString.Substring(0, excelRangeString.Length - 1).Trim();
                            ExcelRange = ExcelSheet.Range[excelRangeString];
                            ExcelRange.Style = excelStyle;

                            // Type 2 rows also get medium continuous top and bottom borders in RGB
                            // 191, 191, 191.
                            if (itemStyle.Key == 2)
                            {
                                ExcelRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
                                ExcelRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                                ExcelRange.Borders[XlBordersIndex.xlEdgeTop].Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));

                                ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                                ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                                ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                            }

                            excelRangeString = string.Empty;
                        }
                    }

                    // The final partial batch is styled here, with the same border rule for type
                    // 2.
                    if (excelRangeString != string.Empty)
                    {
                        excelRangeString = excelRangeString.Substring(0, excelRangeString.Length - 1).Trim();

                        ExcelRange = ExcelSheet.Range[excelRangeString];
                        ExcelRange.Style = excelStyle;

                        if (itemStyle.Key == 2)
                        {
                            ExcelRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
                            ExcelRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                            ExcelRange.Borders[XlBordersIndex.xlEdgeTop].Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                            
                            ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                            ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                            ExcelRange.Borders[XlBordersIndex.xlEdgeBottom].Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error drops the rest of this style type's rows. It is logged with the
                    // address string, and the next type continues.
                    Logger.Instance.Error(ex + Environment.NewLine + "Range: " + excelRangeString);
                }
            }

            Logger.Instance.Debug("Успешно применили стили к строкам", "Finish");
        }

        /// <summary>
        /// Добавляем стиль для ряда
        /// </summary>
        protected void PaginationAddStyleForRow(int customStyleType = 0)
        {
            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Only values above 1 are taken as given. A value of 0 or 1 falls through to the
            // alternating 0/1 sequence, so passing 1 does not force gray.
            var styleType = customStyleType > 1 ? customStyleType : GetStyleTypeForRow();
            if (!_paginationRowsStyles.ContainsKey(styleType))
            {
                _paginationRowsStyles.Add(styleType, new List<int>());
            }

            // Records currentRow, so this is called for a row before PaginationNextItem moves past
            // it.
            _paginationRowsStyles[styleType].Add(_paginationOptions["currentRow"]);
        }

        /// <summary>
        /// Инициализируем стили для рядков
        /// </summary>
        protected void PaginationInitStyleForRow()
        {
            // Restarts the alternation, so the next automatic style is type 0.
            _currentStyleType = 0;
        }

        /// <summary>
        /// Подчищаем пространство для работы
        /// </summary>
        protected void PaginationCleanWorkspace()
        {
            Logger.Instance.Debug("Производим очистку рабочего пространства");

            if (_paginationOptions == null)
            {
                throw new InvalidOperationException("Pagination is not initialized !");
            }

            // Очищаем рабочее пространство
            var lastRow = GetLastRow();
            // Clears columns startColumn to lastColumn, one column wider than the block that
            // batches write.
            var startColWrite = GetExcelColumnName(_paginationOptions["startColumn"]);
            var lastColWrite = GetExcelColumnName(_paginationOptions["lastColumn"]);

            // When the sheet's used area ends above startRow, the clear still covers startRow
            // itself.
            lastRow = (lastRow < _paginationOptions["startRow"]) ? _paginationOptions["startRow"] : lastRow;

            var range = ExcelSheet.Range[startColWrite + _paginationOptions["startRow"], lastColWrite + lastRow];
            CleanRange(range);

            // Does nothing when the sheet has no AutoFilter. Otherwise it unhides filtered rows so
            // every row is visible after the clear.
            ExcelSheet.AutoFilter?.ShowAllData();
        }

        /// <summary>
        /// Очищаем колонки
        /// </summary>
        /// <param name="rangeToClean"></param>
        protected void CleanRange(Range rangeToClean)
        {
            // Clear removes values and formatting. Resetting to the standard height undoes row
            // heights set on the cleared rows.
            rangeToClean.Clear();
            rangeToClean.UseStandardHeight = true;
        }

        /// <summary>
        /// Получаем тип стиля для ряда
        /// </summary>
        /// <returns>
        ///     0 - default 
        ///     1 - серый 
        ///     2 - серый + крайние границы - сплошные линии цвета #BFBFBF
        /// </returns>
        protected int GetStyleTypeForRow()
        {
            // Returns the current type and then flips it, giving 0, 1, 0, 1 and so on. A stored
            // value other than 0 flips to 0.
            var current = _currentStyleType;

            if (current == 0)
            {
                _currentStyleType = 1;
            }
            else
            {
                _currentStyleType = 0;
            }
            
            return current;
        }

        /// <summary>
        /// Подготовка листа до отображения данных
        /// </summary>
        protected void PrepareSheetBeforeLoading()
        {
            // The flag prevents a second lock and a second loading form when the sheet is already
            // prepared.
            if (_loadingFormIsVisible)
            {
                return;
            }

            Logger.Instance.AddNewLine();
            Logger.Instance.Debug("Подготавливаем лист ПЕРЕД загрузкой данных", "Start");

            //Отключаем все формы ввода (потенциально могут изменить содержимое ячеек)
            CloseEditMode();

            //Переходим в ячейку A1 для того чтобы показать форму без мигания
            var cell = ExcelSheet.Range["A1"];
            // A1 is selected while the screen still updates, before redrawing is switched off.
            cell.Select();
            //показываем форму сообщающую о том, что идет обработка данных

            Globals.ThisAddIn.Application.Interactive = false;          // запрещает все телодвижения пользователя
            Globals.ThisAddIn.Application.DisplayScrollBars = false;     // спрятать ScrollBar
            Globals.ThisAddIn.Application.ScreenUpdating = false;        // запретить обновление экрана
            Globals.ThisAddIn.Application.Calculation = XlCalculation.xlCalculationManual;   // отключить автоматический расчет
            Globals.ThisAddIn.Application.EnableEvents = false;      // отключить все события excel
            // The status bar is hidden along with the other UI elements, and
            // PrepareSheetAfterLoading shows it again.
            Globals.ThisAddIn.Application.DisplayStatusBar = false;

            // The loading form is shown on a new thread, and this method returns without waiting
            // for it.
            var tloadingStart = new ThreadStart(() => {
                Ribbon.ShowForm<Loading>();
            });

            var tLoading = new Thread(tloadingStart);
            tLoading.Start();
            
            // PrepareSheetAfterLoading checks this flag, so it only unlocks the UI after this
            // method ran.
            _loadingFormIsVisible = true;
            Logger.Instance.Debug("Подготовили лист ПЕРЕД загрузкой данных", "Finish");
        }

        /// <summary>
        /// Подготовка листа после загрузки основных данных
        /// </summary>
        protected void PrepareSheetAfterLoading()
        {
            // Without a matching PrepareSheetBeforeLoading, nothing is restored.
            if (!_loadingFormIsVisible)
            {
                return;
            }

            Logger.Instance.Debug("Подготавливаем лист ПОСЛЕ загрузки всех данных", "Start");

            // Settings are restored to fixed values, not to those in force before loading, so
            // calculation always ends up automatic.
            Globals.ThisAddIn.Application.Interactive = true;          
            Globals.ThisAddIn.Application.DisplayScrollBars = true;     
            Globals.ThisAddIn.Application.ScreenUpdating = true;        
            Globals.ThisAddIn.Application.Calculation = XlCalculation.xlCalculationAutomatic;
            Globals.ThisAddIn.Application.EnableEvents = true;     
            Globals.ThisAddIn.Application.DisplayStatusBar = true;

            //Переходим в ячейку A1
            var cell = ExcelSheet.Range["A1"];
            // Selects A1 again after screen updating is back on.
            cell.Select();

            // Закрываем форму
            Ribbon.CloseForm<Loading>();

            // Clearing the flag allows the next PrepareSheetBeforeLoading to lock the UI again.
            _loadingFormIsVisible = false;
            Logger.Instance.Debug("Подготовили лист ПОСЛЕ загрузки всех данных", "Finish");
        }

        /// <summary>
        /// Подготовить лист
        /// </summary>
        private void PrepareMainInterface()
        {
            // Отображение сетки калькулятора
            HideGrid();

            // Логотип galnerel
            SetLogo();

            //Вывод контактной информации
            SetContentHeader();

            // Подготовка контента на листе
            PrepareInterface();

            // This runs after the grid is hidden, the logo is placed and the support header is
            // written, then subclass content is built in PrepareInterface. It is reached only from
            // AddSheet for a newly created sheet with initPage set.
            Logger.Instance.Debug("Поготовка созданного листа завершена", "Sheet");
        }

        /// <summary>
        /// Создаем новый лист
        /// </summary>
        /// <param name="sheetName">Название листа</param>
        /// <param name="initPage">Стандартно наполняем страницу</param>
        /// <returns></returns>
        protected void AddSheet(string sheetName, bool initPage = false)
        {
            // Flow: make sure a workbook exists, find or create the named sheet, store it with its
            // VSTO wrapper, and lay out the page only for a new sheet.
            Logger.Instance.AddNewLine();
            //Отключаем все формы ввода (потенциально могут изменить содержимое ячеек)
            CloseEditMode();

            // A workbook is created when none is open, so ActiveWorkbook below is not empty.
            if (Globals.ThisAddIn.Application.Workbooks.Count == 0)
            {
                Globals.ThisAddIn.Application.Workbooks.Add();
            }
            // Work always targets the active workbook. The sheet lookup and creation below go
            // through the Application too.
            ExcelWorkBook = Globals.ThisAddIn.Application.ActiveWorkbook;

            var isNewSheet = false;
            // The lookup uses the exact name string as the key.
            if (!GetAllSheets().ContainsKey(sheetName))
            { // Создаем лист
                // A new worksheet is added to the active workbook and becomes active. HideGrid,
                // which acts on the active window, therefore affects this sheet.
                ExcelSheet = Globals.ThisAddIn.Application.Worksheets.Add();
                ExcelSheet.Name = sheetName;
                isNewSheet = true;

                Logger.Instance.Debug("Создан новый лист:" + sheetName, "Sheet");
            }
            else
            { // Получаем уже созданный лист
                // An existing sheet is activated but not prepared again, so its layout and data
                // stay as they are.
                ExcelSheet = GetSheetByName(sheetName);
                ExcelSheet.Activate();

                Logger.Instance.Debug("Получили уже созданный раннее лист:" + sheetName, "Sheet");
            }
            // The VSTO wrapper is stored for subclasses and refers to the same sheet as
            // ExcelSheet.
            VstoSheet = Globals.Factory.GetVstoObject(ExcelSheet);

            // Only a new sheet with initPage set is locked and laid out. The caller must later
            // call PrepareSheetAfterLoading to unlock Excel.
            if (isNewSheet && initPage)
            {
                // Подготовка листа до загрузки данных
                Logger.Instance.Debug("Подготавливаем только что созданный лист", "Sheet");
                PrepareSheetBeforeLoading();

                // Отобразить интерфейс для пользователя
                PrepareMainInterface();
            }
        }

        /// <summary>
        /// Получаем лист по его названию
        /// </summary>
        /// <param name="sheetName">Название листа</param>
        /// <returns></returns>
        private Worksheet GetSheetByName(string sheetName)
        {
            var allSheets = GetAllSheets();
            if (allSheets.ContainsKey(sheetName))
            {
                return allSheets[sheetName];
            }

            Logger.Instance.Error("Не смогли получить лист: " + sheetName , "Sheet");
            // Throws after logging when no worksheet has that name.
            throw new InvalidOperationException("Do not find a sheet with that name!");
        }

        /// <summary>
        /// Получаем все открытые листы
        /// </summary>
        /// <returns>Dictionary(string, Worksheet)</returns>
        private Dictionary<string, Worksheet> GetAllSheets()
        {
            var sheets = new Dictionary<string, Worksheet>();

            foreach (var sheet in Globals.ThisAddIn.Application.Sheets)
            {
                // Sheets that are not worksheets, such as chart sheets, are left out of the map.
                if (sheet as Worksheet != null)
                {
                    sheets.Add(((Worksheet)sheet).Name, (Worksheet)sheet);
                }
            }

            return sheets;
        }

        /// <summary>
        /// Получаем код колонке (2 => B , 27 => AA)
        /// </summary>
        /// <param name="columnNumber">Номер колонки</param>
        /// <returns></returns>
        protected string GetExcelColumnName(int columnNumber)
        {
            // This is base 26 with no zero digit. For example, 27 gives modulo 0, so "A", then
            // dividend 1 gives "A", making "AA". 52 gives "AZ". Zero or a negative number returns
            // an empty string.
            var dividend = columnNumber;
            var columnName = string.Empty;

            while (dividend > 0)
            {
                var modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// Начинаю ли с какой строки выводятся данные
        /// </summary>
        /// <returns>Номер строки</returns>
        protected virtual int GetFirstDataRow()
        {
            // Defaults to row 26, and a subclass overrides it for its own layout.
            return 26;
        }

        /// <summary>
        /// Ранг последнего ряда на странице
        /// </summary>
        /// <returns></returns>
        protected int GetLastRow()
        {
            // Uses the top row plus the row count minus 1. For example, UsedRange B3:D10 gives 3 +
            // 8 - 1 = 10. UsedRange can include empty cells that only carry formatting.
            return ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count - 1;
        }

        /// <summary>
        /// Ранг последней колонки на странице
        /// </summary>
        /// <returns></returns>
        protected int GetLastColumn()
        {
            // Uses the left column plus the column count minus 1. For example, UsedRange B3:D10
            // gives 2 + 3 - 1 = 4.
            return ExcelSheet.UsedRange.Column + ExcelSheet.UsedRange.Columns.Count - 1;
        }

        /// <summary>
        /// Скрыть сетку
        /// </summary>
        protected void HideGrid()
        {
            // Acts on the application's active window, so it affects whichever sheet is shown
            // there.
            ExcelSheet.PageSetup.Application.ActiveWindow.DisplayGridlines = false;
        }

        /// <summary>
        /// Отобразить сетку
        /// </summary>
        protected void ShowGrid()
        {
            ExcelSheet.PageSetup.Application.ActiveWindow.DisplayGridlines = true;
        }

        /// <summary>
        /// Установить высоту строки
        /// </summary>
        /// <param name="rowsHeight">[rowNumber => height]</param>
        protected void SetRowHeight(Dictionary<int, float> rowsHeight)
        {
            foreach (var row in rowsHeight)
            {
                // Keys are 1-based row numbers, as built by PrepareInterface.
                ExcelSheet.Rows[row.Key].RowHeight = row.Value;
            }
        }

        /// <summary>
        /// Установить ширину колонки
        /// </summary>
        /// <param name="columnsWidth">[columnNumber => width]</param>
        protected void SetColumnWidth(Dictionary<int, float> columnsWidth)
        {
            foreach (var column in columnsWidth)
            {
                // Keys are 1-based column numbers, as built by PrepareInterface.
                ExcelSheet.Columns[column.Key].ColumnWidth = column.Value;
            }
        }

        /// <summary>
        /// Установить лого
        /// </summary>
        protected void SetLogo()
        {
            // Если не имеем файла для загрузки изображения - создаем его
            if (!_isLogoFileInit || !File.Exists(LogoFileName))
            {
                // The resource image is written to a relative path, so it is resolved against the
                // process working directory and rewritten when missing. Each call then embeds
                // another picture 115 by 24 points at 3, 3, so calling twice stacks two logos.
                Properties.Resources.galnerel_logo.Save(LogoFileName);
                _isLogoFileInit = true;
            }

            // Добавляем само фото
            ExcelSheet.Shapes.AddPicture(LogoFileName, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, 3, 3, 115, 24);
        }

        /// <summary>
        /// Добавить заголовки к таблицам
        /// </summary>
        /// <param name="titleFieldsKey">Ряд, в котором установить заголовки</param>
        /// <param name="titleFieldsDictionary">Данные</param>
        protected void SetTitle(int titleFieldsKey, Dictionary<int, string> titleFieldsDictionary)
        {
            foreach (var item in titleFieldsDictionary)
            {
                // Keys are 1-based column numbers, and each title cell is styled on its own.
                ExcelRange = ExcelSheet.Range[GetExcelColumnName(item.Key) + titleFieldsKey];
                ExcelRange.Value2 = item.Value;
                ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                ExcelRange.WrapText = true;
            }
        }

        /// <summary>
        /// Записываем данные в объект
        /// </summary>
        /// <param name="range">Объект, куда записывать</param>
        /// <param name="value">Данные</param>
        protected void SetValue(Range range, object value)
        {
            // A null range is ignored. With two arguments this overload is chosen over the one
            // with an optional format, so the number format stays as it is.
            if (range == null)
            {
                return;
            }

            // A multi-cell range is merged first, so the value shows once across the whole block.
            if (range.Cells.Count > 1)
            {
                range.Merge();
            }

            range.Value2 = value;
        }

        /// <summary>
        /// Записываем данные в объект
        /// </summary>
        /// <param name="range">Объект, куда записывать</param>
        /// <param name="value">Данные</param>
        /// <param name="format">Формат вставки</param>
        protected void SetValue(Range range, object value, string format = "@")
        {
            // "@" is Excel's text format, so by default values are stored as text without
            // conversion.
            if (range == null)
            {
                return;
            }

            if (range.Cells.Count > 1)
            {
                range.Merge();
            }

            // The format is set before the value, so Excel does not convert the value first.
            range.NumberFormat = format;
            range.Value2 = value;
        }

        /// <summary>
        /// Записываем данные в объект
        /// </summary>
        /// <param name="range">Объект, куда записывать</param>
        /// <param name="value">Данные</param>
        /// <param name="hAlign">Выравнивание</param>
        /// <param name="format">Формат вставки</param>
        protected void SetValue(Range range, object value, XlHAlign hAlign, string format = "@")
        {
            if (range == null)
            {
                return;
            }

            if (range.Cells.Count > 1)
            {
                range.Merge();
            }

            // The alignment is applied to the merged block, and then the format and the value are
            // set in the same order as in the other overloads.
            range.HorizontalAlignment = hAlign;
            range.NumberFormat = format;
            range.Value2 = value;
        }

        /// <summary>
        /// Отключаем все формы ввода (потенциально могут изменить содержимое ячеек)
        /// </summary>
        protected void CloseEditMode()
        {
            // Any exception from sending keys is swallowed, so the caller continues either way.
            try
            {
                // Сбрасываем клавиатурный буфер ввода
                SendKeys.Flush(); 
                // Отправляем сигнал ESC для выхода из формы редактирования (на случай если пользователь вызвал какую  либо форму)
                SendKeys.SendWait("{ESC}");
                // Сбрасываем клавиатурный буфер ввода
                SendKeys.Flush(); 
                // Отправляем сигнал ENTER для метода InputBox
                SendKeys.SendWait("{ENTER}"); 
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Класс для настройки отдельного поля при пагинации
        /// </summary>
        protected class FieldSettings
        {
            public string Name { get; set; }

            /// <summary>
            /// Null when the constructor got no formats. PaginationApplyFormatting treats null as
            /// an empty list.
            /// </summary>
            public List<ColumnFormattingType> Formats { get; set; }

            /// <summary>
            /// Used by the Numeric case, where it takes precedence, and by the Percents case, where
            /// it sets the decimal digits and defaults to 1.
            /// </summary>
            public int? FixedNumericLength { get; set; }

            /// <summary>
            /// Only used for Numeric, and only when MinimumNumericLength is also set.
            /// </summary>
            public int? MaxNumericLength { get; set; }

            /// <summary>
            /// A negative value makes the Percents case use the signed format with a plus sign.
            /// </summary>
            public int? MinimumNumericLength { get; set; }

            public FieldSettings(string name, params ColumnFormattingType[] formats)
            {
                Name = name;

                // With a null or empty formats array, Formats is left null.
                if (formats != null && formats.Length > 0)
                {
                    Formats = new List<ColumnFormattingType>(formats);
                }
            }
        }

        /// <summary>
        /// Типы (доступные) форматов в Excel
        /// </summary>
        protected enum ColumnFormattingType
        {
            Center,
            AutoSize,
            Date,
            Numeric,
            /// <summary>
            /// These two values serve as keys in the parameter store read by the Numeric rule. They
            /// have no effect when listed in FieldSettings.Formats.
            /// </summary>
            FixedNumericLength,
            MinimumNumericLength,
            IntNumeric,
            Time,
            Percents
        }
    }
}
