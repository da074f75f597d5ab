/*
 * Provides the shared base for report worksheets. It finds or creates a sheet in the active
 * workbook and freezes Excel's interactivity while a loading window is shown. It lays out column
 * widths, row heights, localized titles, cell comments, a logo and a support header, then streams
 * data onto the sheet. Rows are buffered in the Pagination object and written in blocks by
 * PaginationNextItem, which also merges column spans for each block; PaginationApplyStyles then
 * paints row styles and PaginationApplyFormatting sets number formats and alignment. Every
 * PrepareSheetBeforeLoading must later be matched by PrepareSheetAfterLoading, which restores
 * Excel and closes the loading window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ZenteVex.Forms;
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.Menu;
using ZenteVex.Properties;
using ZenteVex.Sheets.Helpers;
using ExcelSheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace ZenteVex.Sheets.Includes
{
    /// <summary>
    /// Базовый лист, родитель для всех листов в программе
    /// Отвечает за создание листа, закрашивание, автоматическую загрузку
    /// необходимых контролов, а так же задает их начальные параметры.
    /// </summary>
    public abstract class Main
    {
        /// <summary>
        /// Excel Range
        /// </summary>
        protected Range ExcelRange;

        /// <summary>
        /// Excel book instance
        /// </summary>
        protected Workbook ExcelWorkBook { get; private set; }

        /// <summary>
        /// Excel base interop
        /// </summary>
        protected ExcelSheet ExcelSheet { get; private set; }

        /// <summary>
        /// VSTO base sheet instance
        /// </summary>
        protected Microsoft.Office.Tools.Excel.Worksheet VstoSheet { get; private set; }

        /// <summary>
        /// Cells highlight helper singleton
        /// </summary>
        protected CellStyleHelper CellStyleHelper;

        /// <summary>
        /// Output helper singleton
        /// </summary>
        protected Pagination _pagination = new Pagination();

        #region Animation

        /// <summary>
        /// Показываем или нет анимацию
        /// </summary>
        private bool _loadingFormIsVisible;

        #endregion

        /// <summary>
        /// Название файла с лого 
        /// </summary>
        private const string LogoFileName = "DalbetraAddInLogo.png";

        /// <summary>
        /// Информация о создании лого на листе
        /// </summary>
        private bool _isLogoFileInit;

        /// <summary>
        /// Имя листа для переопределения на других листах. Если не переопределить будет имя класса
        /// </summary>
        protected virtual string Name
        {
            get
            {
                // Defaults to the runtime class name, so each derived sheet gets its own section
                // key; the key is passed to LocalizationProvider for titles, comments and the
                // support text.
                return GetType().Name;
            }
        }

        /// <summary>
        /// Текущий стиль для контрола; если пара строчек то стили меняются с каждой строчкой
        /// </summary>
        private int _currentStyleType;

        /// <summary>
        /// Массив ширины колонок
        /// </summary>
        protected virtual List<float> ListColumnsWidth
        {
            get
            {
                // Null means PrepareInterface sets no column widths; a derived sheet returns one
                // width per column starting at column 1, and a negative entry leaves that column
                // untouched.
                return null;
            }
        }

        /// <summary>
        /// Стоблец -> минимальная ширина
        /// </summary>
        protected virtual Dictionary<int, float> DicColumnsMinWidth
        {
            get
            {
                // Null or empty means no minimum widths; keys are 1-based column numbers, and
                // PrepareSheetAfterLoading applies them after the data is written, overwriting any
                // width set earlier.
                return null;
            }
        }

        /// <summary>
        /// Актуальные данные для разъединения
        /// </summary>
        private Dictionary<string, string> _columnsForMerging;

        /// <summary>
        /// Данные для форматирования колонок
        /// </summary>
        private Dictionary<EColumnFormattingType, List<string>> _columnsForFormatting;

        /// <summary>
        /// Данные для форматирования с параметрами для колонок
        /// </summary>
        private Dictionary<EColumnFormattingType, Dictionary<string, int>> _columnsForFormattingWithParameters;

        /// <summary>
        /// Массив высоты ячеек
        /// </summary>
        protected virtual List<float> ListCellsHeight
        {
            get
            {
                // Null means PrepareInterface sets no row heights; entries map to rows from 1, and
                // negative entries are skipped.
                return null;
            }
        }

        /// <summary>
        /// Список переменных для названий
        /// </summary>
        protected virtual string[] ArraySheetTitlesKeys
        {
            get
            {
                // Localization keys for the header row; they are translated in order and written
                // left to right from column 1 at SheetTitleRowIndex.
                return null;
            }
        }

        /// <summary>
        /// Координаты и переменные для комментариев на листе
        /// </summary>
        protected virtual ExcelSheetCellComment[] ListComments
        {
            get
            {
                // Cell comments to add on the sheet; null or empty skips SetContentComments
                // entirely.
                return null;
            }
        }

        /// <summary>
        /// Индекс строки для названия полей
        /// </summary>
        protected virtual int SheetTitleRowIndex
        {
            get
            {
                // Row that receives the translated titles; a derived sheet that supplies
                // ArraySheetTitlesKeys is expected to return a real 1-based row here.
                return 0;
            }
        }

        protected virtual Range HeaderContactBlock
        {
            get
            {
                // Cell for the translated support caption in SetContentHeader; override to move
                // it.
                return ExcelSheet.Range["C1"];
            }
        }

        protected virtual Range HeaderMailBlock
        {
            get
            {
                // Cell for the support mail address and its mailto hyperlink in SetContentHeader;
                // override to move it.
                return ExcelSheet.Range["D1"];
            }
        }

        /// <summary>
        /// Настройки для полей
        /// </summary>
        private List<SheetColumnSettings> _listFieldSettings;

        /// <summary>
        /// Main init
        /// </summary>
        protected Main()
        {
            // The field has no initializer, so this test is always true in the constructor and
            // every sheet instance gets its own helper with the named styles collected before any
            // Style lookup.
            if (CellStyleHelper == null)
            {
                CellStyleHelper = new CellStyleHelper();
                CellStyleHelper.CollectGalnerelStyles();
            }
        }
        
        /// <summary>
        /// Base process
        /// </summary>
        protected virtual void ProcessBase()
        {
            // Order matters: the sheet is frozen and the loading window shown first, then layout
            // and header are drawn; the caller must still call PrepareSheetAfterLoading to restore
            // Excel.
            PrepareSheetBeforeLoading();
            PrepareInterface();           
            SetContentHeader();
        }

        /// <summary>
        /// Prepare sheet before data loading
        /// </summary>
        protected void PrepareSheetBeforeLoading()
        {
            // The flag makes repeated calls harmless; AddSheet may already have frozen the sheet
            // before ProcessBase calls this again.
            if (_loadingFormIsVisible) return;

            // Логируем старт подготовки до обработки
            Logger.Instance.Debug("Подготавливаем лист ПЕРЕД загрузкой данных", "Start", 1, 1);

            // Leaving cell edit mode first matters because Excel rejects most object-model changes
            // while a cell is being edited.
            CloseEditMode();
            ExcelSheet.Range["A1"].Select();
            // These switches stop user input, redraws, recalculation and event handlers during
            // bulk writes; PrepareSheetAfterLoading turns each one back on.
            Globals.ThisAddIn.Application.Interactive = false;
            Globals.ThisAddIn.Application.DisplayScrollBars = false;
            Globals.ThisAddIn.Application.ScreenUpdating = false; //Запрет на обновление экрана
            Globals.ThisAddIn.Application.Calculation = XlCalculation.xlCalculationManual;
            Globals.ThisAddIn.Application.EnableEvents = false;
            Globals.ThisAddIn.Application.DisplayStatusBar = false;

            // Создаем форму
            new Thread(() => Ribbon.ShowForm<Loading>()).Start();
            // The form is shown on its own thread so it keeps painting while this thread is busy
            // with COM calls and ScreenUpdating is off.
            _loadingFormIsVisible = true;

            Logger.Instance.Debug("Подготовили лист ПЕРЕД загрузкой данных", "Finish", 0, 1);
        }

        /// <summary>
        /// Prepare sheet after data loading
        /// </summary>
        protected void PrepareSheetAfterLoading()
        {
            // Minimum widths are applied on every call, even when no loading window was open, so
            // they also override widths set by PrepareInterface.
            if (DicColumnsMinWidth != null && DicColumnsMinWidth.Count > 0)
            {
                foreach (var columnIndex in DicColumnsMinWidth.Keys)
                {
                    var width = DicColumnsMinWidth[columnIndex];
                    // ExcelSheet.Columns indexed by a number returns that whole column; the shared
                    // ExcelRange field is reused as scratch here.
                    ExcelRange = ExcelSheet.Columns[columnIndex];
                    ExcelRange.ColumnWidth = width;
                }
            }

            // Nothing else to undo if PrepareSheetBeforeLoading did not run or was already
            // reversed.
            if (!_loadingFormIsVisible) return;

            // Логируем старт финальной подготовки
            Logger.Instance.Debug("Подготавливаем лист ПОСЛЕ загрузки всех данных", "Start", 0, 1);

            Globals.ThisAddIn.Application.Interactive = true;
            Globals.ThisAddIn.Application.DisplayScrollBars = true;
            Globals.ThisAddIn.Application.ScreenUpdating = true; //Включение обновления экрана
            Globals.ThisAddIn.Application.Calculation = XlCalculation.xlCalculationAutomatic;
            Globals.ThisAddIn.Application.EnableEvents = true;
            Globals.ThisAddIn.Application.DisplayStatusBar = true;
            ExcelSheet.Range["A1"].Select();

            // Closing the form and clearing the flag together lets the next
            // PrepareSheetBeforeLoading show it again.
            Ribbon.CloseForm<Loading>();
            _loadingFormIsVisible = false;

            // Логируем конец финальной подготовки
            Logger.Instance.Debug("Подготовили лист ПОСЛЕ загрузки всех данных", "Finish", 0, 1);
        }

        /// <summary>
        /// Prepare sheet interface helper function
        /// </summary>
        protected virtual void PrepareInterface()
        {            
            // List positions are 0-based but Excel columns are 1-based, hence columnIndex + 1; for
            // example {10, -1, 20} sets column A to 10 and column C to 20 and leaves B alone.
            if (this.ListColumnsWidth != null && this.ListColumnsWidth.Count > 0)
            {
                var dicColumnsWidth = new Dictionary<int, float>();
                for (var columnIndex = 0; columnIndex < this.ListColumnsWidth.Count; columnIndex++)
                {
                    if (this.ListColumnsWidth[columnIndex] < 0) continue;
                    dicColumnsWidth.Add(columnIndex + 1, this.ListColumnsWidth[columnIndex]);
                }
                SetColumnWidth(dicColumnsWidth);
            }

            // Same mapping as for widths: entry 0 is row 1, and negative entries keep Excel's
            // default height.
            if (this.ListCellsHeight != null && this.ListCellsHeight.Count > 0)
            {
                var dicRowsHeigth = new Dictionary<int, float>();
                for (var rowIndex = 0; rowIndex < this.ListCellsHeight.Count; rowIndex++)
                {
                    if (this.ListCellsHeight[rowIndex] < 0) continue;
                    dicRowsHeigth.Add(rowIndex + 1, this.ListCellsHeight[rowIndex]);
                }
                this.SetRowHeight(dicRowsHeigth);
            }

            if (this.ArraySheetTitlesKeys != null && this.ArraySheetTitlesKeys.Length > 0)
            {
                // Keys are translated in one call and the result array is written in the same
                // order, so key position decides the column.
                var translatedTitleFields = LocalizationProvider.Translate(Name, ELanguage.None, ArraySheetTitlesKeys);
                SetContentTitleFields(translatedTitleFields, this.SheetTitleRowIndex);
            }

            // Comments are added last so they attach to cells whose layout is already set.
            if (this.ListComments != null && this.ListComments.Length > 0)
            {
                SetContentComments(ListComments);
            }
        }

        /// <summary>
        /// Content Header
        /// </summary>
        protected virtual void SetContentHeader()
        {
            // The shared ExcelRange field is pointed at each header cell in turn; the caption
            // style is applied after the value and then alignment and wrap are set on top of it.
            ExcelRange = HeaderContactBlock;
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "support", ELanguage.None);
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);;
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
            ExcelRange.WrapText = true;
            
            ExcelRange = HeaderMailBlock;
            ExcelRange.Value2 = "support@vendor.example";
            // Hyperlinks.Add makes the displayed address clickable; the font settings that follow
            // are applied after the link so they are not replaced by link formatting.
            ExcelRange.Hyperlinks.Add(ExcelRange, "mailto:support@vendor.example"); // Гиперссылка
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            ExcelRange.Font.Name = "Tahoma";
            ExcelRange.Font.Size = 8;
            ExcelRange.Font.Underline = true; // Подчеркивание
        }

        /// <summary>
        /// Content Fields
        /// </summary>
        protected virtual void SetContentTitleFields(string[] listOfTitles, int rowIndex, int startColumnIndex = 1)
        {
            // The whole title row is styled in one range before values are written; for 3 titles
            // starting at column 2 on row 25 the range is B25:D25.
            string fromColumnName = GetExcelColumnName(startColumnIndex);
            string toColumnName = GetExcelColumnName(listOfTitles.Length + startColumnIndex - 1);
            ExcelRange = ExcelSheet.Range[fromColumnName + rowIndex, toColumnName + rowIndex];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            for (var titleIndex = 0; titleIndex < listOfTitles.Length; titleIndex++)
            {
                // Each title goes into its own cell; an empty array still styles a degenerate
                // range, since the end column is then one left of the start.
                string columnName = GetExcelColumnName(startColumnIndex + titleIndex);
                ExcelRange = ExcelSheet.Range[columnName + rowIndex];
                ExcelRange.Value2 = listOfTitles[titleIndex];
            }
        }

        /// <summary>
        /// Content Comments
        /// </summary>
        protected virtual void SetContentComments(ExcelSheetCellComment[] arrComments)
        {
            if (arrComments == null || arrComments.Length == 0) return;

            // Переводим каждый ключ
            var dicTranslatedComments = LocalizationProvider.TranslateDic(this.Name, ELanguage.None, arrComments.Select(c => c.Key).ToArray());

            foreach (var comment in arrComments)
            {
                // Each comment is isolated: a key missing from the translation, a bad cell address
                // or any COM failure skips only that comment.
                try
                {
                    string textComment = dicTranslatedComments[comment.Key];
                    ExcelRange = ExcelSheet.Range[comment.Cell];
                    // An existing comment is rewritten instead of adding a second one, which Excel
                    // would refuse on the same cell.
                    if (ExcelRange.Comment == null) ExcelRange.AddComment(textComment); //Добавляем комментарий, если его нет
                    else ExcelRange.Comment.Text(textComment);
                    // Font settings go through Characters() so they apply to the whole comment
                    // text.
                    ExcelRange.Comment.Shape.TextFrame.Characters().Font.Bold = comment.isFontBold;
                    ExcelRange.Comment.Shape.TextFrame.Characters().Font.Size = comment.FontSize;

                    // Размер комментария: он либо будет подогнан под размер окна(ExcelRange.Comment.Shape.TextFrame.AutoSize = true;), либо его размер будет указан в конструкторе
                    if (comment.Width != null && comment.Height != null)
                    {
                        // Указываем хардкорный замер окна комментария
                        ExcelRange.Comment.Shape.Width = (float)comment.Width;
                        // A fixed size is used only when both Width and Height are given; if
                        // either is null the frame sizes itself to the text.
                        ExcelRange.Comment.Shape.Height = (float)comment.Height;
                    }
                    else ExcelRange.Comment.Shape.TextFrame.AutoSize = true;
                }
                catch
                {
                    continue;
                }
            }
        }

        protected bool IsExistsFormattingInColumn(EColumnFormattingType columnFormattingType, string columnName)
        {
            // A column counts as formatted if it is listed under the type in either the plain
            // lists or the parameterized maps, for example Numeric in one and FixedNumericLength
            // in the other.
            if (_columnsForFormatting != null && _columnsForFormatting.ContainsKey(columnFormattingType) && _columnsForFormatting[columnFormattingType].Contains(columnName))
            {
                return true;
            }

            if (_columnsForFormattingWithParameters != null && _columnsForFormattingWithParameters.ContainsKey(columnFormattingType) && _columnsForFormattingWithParameters[columnFormattingType].ContainsKey(columnName))
            {
                return true;
            }

            return false;
        }

        protected void SetFieldSettings(List<SheetColumnSettings> listFieldSettings)
        {
            // When this list is set, PaginationApplyFormatting uses it for every column and
            // ignores the per-type dictionaries; entry 0 belongs to column 1.
            _listFieldSettings = listFieldSettings;
        }

        protected void SetFormattingForColumns(EColumnFormattingType columnFormattingType, List<string> columns)
        {
            // Both dictionaries are created lazily, so null means nothing has been registered yet.
            if(_columnsForFormatting == null) _columnsForFormatting = new Dictionary<EColumnFormattingType, List<string>>();

            if(!_columnsForFormatting.ContainsKey(columnFormattingType)) _columnsForFormatting.Add(columnFormattingType, new List<string>());
            
            // The caller's list replaces any earlier list for this type, and the reference is
            // stored, so later edits to that list show up in the formatting pass.
            _columnsForFormatting[columnFormattingType] = columns;
        }

        protected void SetFormattingForColumnsWithParameters(EColumnFormattingType columnFormattingType, Dictionary<string, int> columnsWithParameters)
        {
            if(_columnsForFormattingWithParameters == null) _columnsForFormattingWithParameters = new Dictionary<EColumnFormattingType, Dictionary<string, int>>();

            if (!_columnsForFormattingWithParameters.ContainsKey(columnFormattingType)) _columnsForFormattingWithParameters.Add(columnFormattingType, new Dictionary<string, int>());

            // Values are per-column parameters such as digit counts read by the Numeric branch of
            // PaginationApplyFormatting; a later call for the same type replaces the whole map.
            _columnsForFormattingWithParameters[columnFormattingType] = columnsWithParameters;
        }

        protected void SetMergingForColumns(Dictionary<string, string> columnsForMerging)
        {
            // Keys are the first column letter of a span and values its last column letter, for
            // example "B" to "D"; merging happens per row in PaginationApplyMerge and widens the
            // formatting range in PaginationApplyFormatting.
            _columnsForMerging = columnsForMerging;
        }

        protected void ClearColumnsSettings()
        {
            // Empty collections rather than null, so later passes skip merging and per-type
            // formatting without null checks; clearing the field settings hands formatting back to
            // those dictionaries.
            _columnsForMerging = new Dictionary<string,string>();
            _columnsForFormatting = new Dictionary<EColumnFormattingType, List<string>>();
            _columnsForFormattingWithParameters = new Dictionary<EColumnFormattingType, Dictionary<string, int>>();
            _listFieldSettings = null;
        }

        #region Pagination

        /* Output functions */

        /// <summary>
        /// Skip Item
        /// </summary>
        protected void PaginationSkipItem()
        {
            // A skipped item counts toward the total but takes no sheet row and no slot in the
            // current block.
            PaginationNextItem(true);
        }

        /// <summary>
        /// Next Item
        /// </summary>
        protected void PaginationNextItem(bool skipItem = false)
        {
            // Initialize must have run first; it sets the block size, total count and row and
            // column bounds read below.
            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // counterReset counts rows in the current block, countProcessedItems counts all items
            // including skipped ones.
            if (!skipItem) _pagination.Data.counterReset++;
            _pagination.Data.countProcessedItems++;

            // Flushes when the block is full or the last item has been seen; with a block of 100
            // and writing that starts at row 26, the hundredth item flushes rows 26 to 125, and a
            // total of 250 gives three flushes, the last writing 50 rows.
            if (_pagination.Data.counterReset == _pagination.Data.countBlocksToOutput || _pagination.Data.countProcessedItems >= _pagination.Data.countItems)
            {
                try
                {
                    // Merging runs before the values are set, over the same rows as this block.
                    PaginationApplyMerge();

                    // Устанавливаем все значения разом
                    var firstColumnValue = GetExcelColumnName(_pagination.Data.columnStart);
                    var lastColumnValue = GetExcelColumnName(_pagination.Data.columnLast);
                    var firstRowValue = _pagination.Data.rowLastWrite;
                    var lastRowValue = _pagination.Data.rowCurrent;

                    // Ставим значения из памяти в ячейки
                    var coordinateFrom = string.Format("{0}{1}", firstColumnValue, firstRowValue);
                    var coordinateTo = string.Format("{0}{1}", lastColumnValue, lastRowValue);
                    ExcelRange = ExcelSheet.Range[coordinateFrom, coordinateTo];
                    // set_Value with a two-dimensional object array writes the whole block in one
                    // COM call instead of one call per cell.
                    ExcelRange.set_Value(Type.Missing, _pagination.arrRowsData);

                    // По умолчанию все цифры - выровнены по правому краю; 
                    // А все строчки без особого формата = по левую строчку
                    ExcelRange.NumberFormat = CellFormatHelper.ToAnyString();
                }
                catch (Exception ex)
                {
                    // A failed block is only logged, and the counters below still advance, so the
                    // next block continues on the following rows.
                    Logger.Instance.Error(ex.ToString(), "", 0, 1);
                }

                _pagination.Data.counterReset = 0;
                // The next block starts right after the last written row, and a fresh buffer is
                // allocated so no old values carry over.
                _pagination.Data.rowLastWrite = _pagination.Data.rowCurrent + 1;
                _pagination.arrRowsData = new object[_pagination.Data.countBlocksToOutput + 1, _pagination.Data.columnLast];
            }

            // rowCurrent moves only for real items, so skipped items leave no empty rows.
            if (!skipItem)_pagination.Data.rowCurrent++;
        }

        /// <summary>
        /// Apply merge
        /// </summary>
        private void PaginationApplyMerge()
        {
            // Nothing to merge unless SetMergingForColumns supplied spans.
            if (_columnsForMerging == null || _columnsForMerging.Count == 0)
            {
                return;
            }

            Logger.Instance.Debug("Мержим колонки в строках", "Start", 0);

            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            const int maxCountColumnsPerSwitch = 15;
            // The areas of a multi-area address are joined with the culture's list separator,
            // which must match what Excel expects on that machine.
            string listSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            // Ставим значения из памяти в ячейки
            int firstColumnValue = _pagination.Data.rowLastWrite;
            // The two locals hold the first and last row of the block being flushed.
            int firstRowValue = _pagination.Data.rowCurrent;
            
            foreach (KeyValuePair<string, string> columnRow in _columnsForMerging)
            {
                int countColumnsLoop = 0;
                var mergeSwtch = string.Empty;

                try
                {
                    // For span B to D and rows 26 to 28 the address grows as B26:D26, B27:D27,
                    // B28:D28 joined by the separator.
                    for (int rowIndex = firstColumnValue; rowIndex <= firstRowValue; rowIndex++)
                    {
                        // Формируем конечную строку 
                        mergeSwtch += columnRow.Key + rowIndex + ":" + columnRow.Value + rowIndex + listSeparator;
                        // The post-increment makes a batch flush when the counter reads 15, so
                        // each Merge call receives sixteen row areas at most, which keeps each
                        // address string bounded.
                        if (countColumnsLoop++ != maxCountColumnsPerSwitch)
                        {
                            continue;
                        }

                        // В switch должно быть не больше n элементов (%мерженная_колонка%номер_строки%), у нас max = 15!
                        countColumnsLoop = 0;
                        // Substring drops the trailing separator, which assumes the separator is a
                        // single character.
                        mergeSwtch = mergeSwtch.Substring(0, mergeSwtch.Length - 1).Trim();
                        
                        ExcelRange = ExcelSheet.Range[mergeSwtch];
                        ExcelRange.Merge();
                        mergeSwtch = string.Empty;
                    }
                    
                    // Rows left over after the last full batch are merged here; an empty string
                    // means the row count was an exact multiple.
                    if (mergeSwtch != string.Empty)
                    {
                        // Если число мерженных колонок не кратно 15, то хвостик мержим ниже
                        mergeSwtch = mergeSwtch.Substring(0, mergeSwtch.Length - 1).Trim();
                        
                        ExcelRange = ExcelSheet.Range[mergeSwtch];
                        ExcelRange.Merge();
                    }
                }
                catch (Exception e)
                {
                    // A failure is logged with the address being built and ends only this span;
                    // other spans are still merged.
                    Logger.Instance.Error(string.Format("Ошибка пагинации:{0}{1}{2}Merge: {3}", Environment.NewLine, e, Environment.NewLine, mergeSwtch), "", 0);
                }
            }

            Logger.Instance.Debug("Успешно смержили колонки в строках", "Finish", 0);
        }

        /// <summary>
        /// Apply Formatting
        /// </summary>
        protected void PaginationApplyFormatting()
        {
            Logger.Instance.Debug("Применяем форматирование к строкам", "Start", 0);

            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // The last used row bounds every column range, so rows written in earlier blocks are
            // formatted too.
            int lastRow = GetLastRow();

            try
            {
                // Форматируем каждую отдельную колонку
                for (int columnIndex = _pagination.Data.columnStart; columnIndex <= _pagination.Data.columnLast; columnIndex++)
                {
                    var columnIndexAsString = GetExcelColumnName(columnIndex);
                    // Each column is formatted from rowStart down to the last used row, for
                    // example C26:C400.
                    ExcelRange = ExcelSheet.Range[columnIndexAsString + _pagination.Data.rowStart, columnIndexAsString + lastRow];

                    // Если эту колонку мержили, то ее диапазон надо расширить/настроить
                    if (_columnsForMerging != null && _columnsForMerging.Count > 0
                        && _columnsForMerging.ContainsKey(columnIndexAsString))
                    {
                        // For a merged span the range covers all its columns, for example
                        // B26:D400, so the format reaches the merged areas.
                        ExcelRange = ExcelSheet.Range[columnIndexAsString + _pagination.Data.rowStart,
                                                      _columnsForMerging[columnIndexAsString] + lastRow];
                    }

                    if (_listFieldSettings != null)
                    {
                        // Columns beyond the list get no settings; the continue also skips the
                        // per-type rules below even when dictionaries are set.
                        if (columnIndex <= _listFieldSettings.Count)
                        {
                            _listFieldSettings[columnIndex - 1].Use(ExcelRange);
                        }
                        continue;
                    }
                    
                    // Without field settings and without registered types, columns keep the
                    // default text format from the flush.
                    if (_columnsForFormatting == null)
                    {
                        continue;
                    }

                    // Выравнивание по центру
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.Center) && _columnsForFormatting[EColumnFormattingType.Center].Contains(columnIndexAsString))
                    {
                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    }

                    // Формат даты
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.Date) && _columnsForFormatting[EColumnFormattingType.Date].Contains(columnIndexAsString))
                    {
                        ExcelRange.NumberFormat = CellFormatHelper.ToDate("DD/MM/YYYY");
                    }

                    // Формат времени
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.Time) && _columnsForFormatting[EColumnFormattingType.Time].Contains(columnIndexAsString))
                    {
                        ExcelRange.NumberFormat = CellFormatHelper.ToTime();
                    }

                    // Формат процентов
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.Percents) && _columnsForFormatting[EColumnFormattingType.Percents].Contains(columnIndexAsString))
                    {
                        // Three sections give positives, negatives and zero their own pattern, so
                        // 0.125 shows as +12.50%.
                        ExcelRange.NumberFormat = "+0.00%;-0.00%;0%";
                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    }

                    // Формат Числа
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.Numeric) && _columnsForFormatting[EColumnFormattingType.Numeric].Contains(columnIndexAsString))
                    {
                        // Precedence is fixed digit count, then minimum digit count, then integer,
                        // then a minimum of one decimal.
                        string numericFormat = string.Empty;

                        // Фиксированное кол-во чисел после запятой
                        if (_columnsForFormattingWithParameters != null && _columnsForFormattingWithParameters.ContainsKey(EColumnFormattingType.FixedNumericLength) && _columnsForFormattingWithParameters[EColumnFormattingType.FixedNumericLength].ContainsKey(columnIndexAsString))
                        {
                            // В ячейке ВСЕГДА! разное кол-во чисел после запятой
                            numericFormat = CellFormatHelper.ToFixedNumeric(_columnsForFormattingWithParameters[EColumnFormattingType.FixedNumericLength][columnIndexAsString]);
                        }
                        // Минимальное кол-во чисел после запятой
                        else if (_columnsForFormattingWithParameters != null && _columnsForFormattingWithParameters.ContainsKey(EColumnFormattingType.MinimumNumericLength) && _columnsForFormattingWithParameters[EColumnFormattingType.MinimumNumericLength].ContainsKey(columnIndexAsString))
                        {
                            // В ячейке НЕ! обязательно будет заполнена мин. длина. Если можно сократить - сократит.
                            numericFormat = CellFormatHelper.ToMinimumNumeric(_columnsForFormattingWithParameters[EColumnFormattingType.MinimumNumericLength][columnIndexAsString]);
                        }
                        // Численное значение
                        else if (_columnsForFormatting.ContainsKey(EColumnFormattingType.IntNumeric) && _columnsForFormatting[EColumnFormattingType.IntNumeric].Contains(columnIndexAsString))
                        {
                            numericFormat = CellFormatHelper.ToIntNumeric();
                        }
                        // По умолчанию все значения будут приведены к формату с 1 числом после запятой
                        else
                        {
                            numericFormat = CellFormatHelper.ToMinimumNumeric(1);
                        }

                        // Alignment and number format are set together; the Percents branch above
                        // can also have run for the same column, and this later assignment wins.
                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        ExcelRange.NumberFormat = numericFormat;
                    }

                    // Авторазмер ячеек
                    if (_columnsForFormatting.ContainsKey(EColumnFormattingType.AutoSize) && _columnsForFormatting[EColumnFormattingType.AutoSize].Contains(columnIndexAsString))
                    {
                        // AutoFit sizes the entire column from all its cells, not only the
                        // formatted rows.
                        ExcelRange.EntireColumn.AutoFit();
                    }
                }

                // Форматируем каждую ячейку отдельно
                if (_pagination.dicCellsSettings.Count > 0) 
                {
                    // Per-cell settings run after the column pass, so they override column formats
                    // on those cells.
                    foreach (string cellSettingsKey in _pagination.dicCellsSettings.Keys)
                    {
                        var cellSettings = _pagination.dicCellsSettings[cellSettingsKey];
                        ExcelRange = ExcelSheet.Range[cellSettingsKey];
                        cellSettings.Use(ExcelRange);
                    }
                }
            }
            catch (Exception e)
            {
                // One exception ends the whole pass for the remaining columns and cells and is
                // only logged.
                Logger.Instance.Error(e.ToString(), "", 0);
            }

            Logger.Instance.Debug("Успешно применили форматирование к строкам", "Finish", 0);
        }

        /* Style helper functions */

        /// <summary>
        /// Apply Styles By Bundle
        /// </summary>
        protected void PaginationApplyStyles()
        {
            // No rows were registered through PaginationAddStyleForRow, so there is nothing to
            // paint.
            if(_pagination.dicStylesForBlocks.Count == 0)
            {
                return;
            }
        
            Logger.Instance.Debug("Применяем стили к строкам", "Start", 0);

            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            const int maxCountColumnsPerSwitch = 15;
            string listSeparator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            // Every styled row spans the full data width from columnStart to columnLast.
            string colStart = GetExcelColumnName(_pagination.Data.columnStart);
            string colLast = GetExcelColumnName(_pagination.Data.columnLast);

            foreach (KeyValuePair<int,List<int>> styleForBlock in _pagination.dicStylesForBlocks)
            {
                int countColumnsLoop = 0;
                var mergeSwtch = string.Empty;
                // hot-fix for bad xlsx export
                Style currentStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
                if (styleForBlock.Key == 1)
                {
                    currentStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);
                } 
                if (styleForBlock.Key == 2)
                {
                    currentStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleFour);
                }

                try
                {
                    // Rows are batched into multi-area addresses in the same way as in
                    // PaginationApplyMerge, up to sixteen rows per Style assignment.
                    foreach (int rowIndex in styleForBlock.Value)
                    {
                        // Формируем конечную строку 
                        mergeSwtch += colStart + rowIndex + ":" + colLast + rowIndex + listSeparator;
                        if (countColumnsLoop++ != maxCountColumnsPerSwitch)
                        {
                            continue;
                        }

                        // В switch должно быть не больше n элементов (%мерженная_колонка%номер_строки%), у нас max = 15!
                        countColumnsLoop = 0;
                        mergeSwtch = mergeSwtch.Substring(0, mergeSwtch.Length - 1).Trim();

                        ExcelRange = ExcelSheet.Range[mergeSwtch];
                        // Assigning a named style replaces the cells' formatting, which is why
                        // PaginationApplyFormatting is run after this pass.
                        ExcelRange.Style = currentStyle;
                        if (styleForBlock.Key == 2)
                        {
                            // hot-fix for bad xlsx export
                            Border topBorder = ExcelRange.Borders[XlBordersIndex.xlEdgeTop];
                            topBorder.Weight = XlBorderWeight.xlMedium;
                            topBorder.LineStyle = XlLineStyle.xlContinuous;
                            topBorder.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));

                            Border botBorder = ExcelRange.Borders[XlBordersIndex.xlEdgeBottom];
                            botBorder.Weight = XlBorderWeight.xlMedium;
                            botBorder.LineStyle = XlLineStyle.xlContinuous;
                            botBorder.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                        }
                        mergeSwtch = string.Empty;
                    }

                    if (mergeSwtch != string.Empty)
                    {
                        // Если число мерженных колонок не кратно 15, то хвостик мержим ниже
                        mergeSwtch = mergeSwtch.Substring(0, mergeSwtch.Length - 1).Trim();

                        ExcelRange = ExcelSheet.Range[mergeSwtch];
                        ExcelRange.Style = currentStyle;
                        
                        if (styleForBlock.Key == 2)
                        {                            
                            // hot-fix for bad xlsx export
                            Border topBorder = ExcelRange.Borders[XlBordersIndex.xlEdgeTop];
                            topBorder.Weight = XlBorderWeight.xlMedium;
                            topBorder.LineStyle = XlLineStyle.xlContinuous;
                            topBorder.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                            
                            Border botBorder = ExcelRange.Borders[XlBordersIndex.xlEdgeBottom];
                            botBorder.Weight = XlBorderWeight.xlMedium;
                            botBorder.LineStyle = XlLineStyle.xlContinuous;
                            botBorder.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    // A failure is logged with the address being built and ends only this style
                    // group.
                    Logger.Instance.Error(string.Format("Ошибка пагинации:{0}{1}{2}Range: {3}", Environment.NewLine, e, Environment.NewLine, mergeSwtch), "", 0);
                }
            }

            Logger.Instance.Debug("Успешно применили стили к строкам", "Finish", 0);
        }

        protected void PaginationAddStyleForRow(int customStyleType = 0)
        {
            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Values 0 and 1 both fall through to the alternating counter, so rows alternate
            // between keys 0 and 1; only 2 or higher picks a style key directly.
            var styleTypeSelected = customStyleType > 1 ? customStyleType : GetStyleTypeForRow();
            if (!_pagination.dicStylesForBlocks.ContainsKey(styleTypeSelected))
            {
                _pagination.dicStylesForBlocks.Add(styleTypeSelected, new List<int>());
            }
            // The row recorded is the current one, so this must be called before
            // PaginationNextItem advances rowCurrent.
            _pagination.dicStylesForBlocks[styleTypeSelected].Add(_pagination.Data.rowCurrent);
        }

        protected void PaginationInitStyleForRow()
        {
            // Restarts alternation so the next row gets key 0.
            _currentStyleType = 0;
        }

        /* Tools */

        /// <summary>
        /// Clean workspace
        /// </summary>
        protected void PaginationCleanWorkspace()
        {
            Logger.Instance.Debug("Производим очистку рабочего пространства", "", 0, 1);

            if (_pagination == null || !_pagination.IsInitialized)
            {
                throw new InvalidOperationException("Pagination is not initialized!");
            }

            // Предварительно сколько строчек было от стартовой до последней строчки вывода данных
            int lastRow = GetLastRow();
            string firstColumn = GetExcelColumnName(_pagination.Data.columnStart);
            string lastColumn = GetExcelColumnName(_pagination.Data.columnLast);
            lastRow = lastRow < _pagination.Data.rowStart ? _pagination.Data.rowStart : lastRow;            
            CleanRange(firstColumn + _pagination.Data.rowStart, lastColumn + lastRow);

            // Shows all filtered rows so none stay hidden after new data is written; the
            // null-conditional call skips sheets without an AutoFilter.
            ExcelSheet.AutoFilter?.ShowAllData();
        }

        /// <summary>
        /// Clean Range
        /// </summary>
        protected void CleanRange(string cellFrom, string cellTo)
        {
            Range cleanRange = ExcelSheet.Range[cellFrom, cellTo];
            // Unmerging first lets Clear reach every cell of areas that were merged by an earlier
            // load.
            cleanRange.UnMerge();
            cleanRange.Clear();
            // Это нужно чтобы при очистке colapsed строчки, разворачивались
            cleanRange.ClearContents();
            // Resets the rows to standard height so rows sized by earlier content go back to
            // default.
            cleanRange.UseStandardHeight = true;
        }

        protected int GetStyleTypeForRow()
        {
            // Returns the stored value and flips it, so successive calls give 0, 1, 0, 1.
            int currentStyleType = _currentStyleType;
            if (currentStyleType == 0)
            {
                _currentStyleType = 1;
                return currentStyleType;
            }

            _currentStyleType = 0;
            return currentStyleType;
        }        

        #endregion

        /// <summary>
        /// Prepare sheet main interface helper function
        /// </summary>
        private void PrepareMainInterface()
        {
            // Runs only for newly created sheets via AddSheet: grid, logo, header, then widths,
            // heights, titles and comments.
            HideGrid();
            SetLogo();
            SetContentHeader();
            PrepareInterface();
            
            Logger.Instance.Debug("Поготовка созданного листа завершена", "Sheet", 0, 1);
        }

        #region Getters

        /// <summary>
        /// Add new sheet.
        /// </summary>
        protected void AddSheet(string sheetName, bool initPage = false)
        {
            CloseEditMode();

            // With no open workbook a new one is created so ActiveWorkbook is not null below.
            if (Globals.ThisAddIn.Application.Workbooks.Count == 0)
            {
                Globals.ThisAddIn.Application.Workbooks.Add(Type.Missing);
            }
            ExcelWorkBook = Globals.ThisAddIn.Application.ActiveWorkbook;

            // Создание или получение листа на который будем выводить информацию
            bool isNew = false;
            // An existing sheet with the same name is reused and activated; its content is cleared
            // later by PaginationCleanWorkspace.
            if (GetAllSheets().ContainsKey(sheetName))
            {
                ExcelSheet = GetSheetByName(sheetName);
                ExcelSheet.Activate();
                Logger.Instance.Debug("Получили уже созданный раннее лист: " + sheetName, "Sheet", 1, 1);
            }
            else
            {
                // Worksheets.Add on the application adds to the active workbook and activates the
                // new sheet, which the ActiveWindow calls in HideGrid rely on.
                ExcelSheet = (ExcelSheet)Globals.ThisAddIn.Application.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                ExcelSheet.Name = sheetName;
                isNew = true;
                Logger.Instance.Debug("Создан новый лист: " + sheetName, "Sheet", 1, 1);
            }

            // The VSTO wrapper gives access to host controls on this sheet.
            VstoSheet = Globals.Factory.GetVstoObject(ExcelSheet);

            // Рендеровать данные будем только после создания
            if (isNew && initPage)
            {
                // Layout is drawn only for a sheet created here and only when initPage is set;
                // reused sheets keep their existing layout.
                Logger.Instance.Debug("Подготавливаем только что созданный лист", "Sheet", 0, 1);

                // Предварительная очистка листа перед выводом данных
                PrepareSheetBeforeLoading();
                
                // Подготавливаем только что созданный лист
                PrepareMainInterface();
            }
        }

        /// <summary>
        /// Get Sheet by name
        /// </summary>
        private ExcelSheet GetSheetByName(string sheetName)
        {
            // Builds the whole name map each call; an unknown name is logged and throws.
            Dictionary<string, ExcelSheet> excelSheets = GetAllSheets();
            if (excelSheets.ContainsKey(sheetName))
            {
                return excelSheets[sheetName];
            }

            Logger.Instance.Error("Не смогли получить лист: " + sheetName, "Sheet", 0, 1);
            throw new InvalidOperationException("Do not find a sheet with that name!");
        }

        /// <summary>
        /// Get all sheets in active workbook
        /// </summary>
        private Dictionary<string, ExcelSheet> GetAllSheets()
        {
            var excelSheets = new Dictionary<string, ExcelSheet>();

            // Перебираем все листы в книге
            foreach (var excelSheetItem in Globals.ThisAddIn.Application.Sheets)
            {
                // Chart sheets and other non-worksheet items fail the cast and are skipped.
                var excelSheet = excelSheetItem as ExcelSheet;
                if (excelSheet == null) continue;
                // Sheet names are unique within a workbook, so Add does not meet a duplicate key
                // here.
                excelSheets.Add(excelSheet.Name, excelSheet);
            }
            return excelSheets;
        }

        /// <summary>
        /// Get the next excel column name
        /// </summary>
        protected string GetExcelColumnName(int columnNumber)
        {
            // Bijective base 26: for 28, (28-1)%26 = 1 gives B and (28-1)/26 = 1 gives A, so the
            // result is AB; for 26 the result is Z. Zero or a negative number returns an empty
            // string.
            int dividend = columnNumber;
            string columnName = String.Empty;

            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// Get the first available row
        /// </summary>
        protected virtual int GetFirstDataRow()
        {
            // Derived sheets override this to move the start of their data rows.
            return 26;
        }

        /// <summary>
        /// Get the last row
        /// </summary>
        protected int GetLastRow()
        {
            // For a used range B3:F40 this gives 3 + 38 - 1 = 40; the used range counts formatted
            // cells too, not only filled ones.
            return ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count - 1;
        }

        /// <summary>
        /// Get the last column
        /// </summary>
        protected int GetLastColumn()
        {
            // Same arithmetic on columns; a used range B3:F40 gives 2 + 5 - 1 = 6.
            return ExcelSheet.UsedRange.Column + ExcelSheet.UsedRange.Columns.Count - 1;
        }

        #endregion
        
        #region Setters

        /// <summary>
        /// Hide grid
        /// </summary>
        protected void HideGrid()
        {
            // Gridlines belong to the window, so this affects whichever sheet is active in the
            // active window.
            this.ExcelSheet.PageSetup.Application.ActiveWindow.DisplayGridlines = false;
        }

        /// <summary>
        /// Show grid
        /// </summary>
        protected void ShowGrid()
        {
            this.ExcelSheet.PageSetup.Application.ActiveWindow.DisplayGridlines = true;
        }

        /// <summary>
        /// Set row height
        /// </summary>
        /// <param name="rowsHeight">Rows height.</param>
        protected void SetRowHeight(Dictionary<int, float> rowsHeight)
        {
            foreach (var rowHeight in rowsHeight)
            {
                // Keys are 1-based row numbers.
                ExcelSheet.Rows[rowHeight.Key].RowHeight = rowHeight.Value;
            }
        }

        /// <summary>
        /// Set column width
        /// </summary>
        /// <param name="columnsWidth">Columns width.</param>
        protected void SetColumnWidth(Dictionary<int, float> columnsWidth)
        {
            foreach (var columnWidth in columnsWidth)
            {
                // Keys are 1-based column numbers.
                ExcelSheet.Columns[columnWidth.Key].ColumnWidth = columnWidth.Value;
            }
        }

        /// <summary>
        /// Set Logo
        /// </summary>
        protected virtual void SetLogo()
        {
            // Убираем первоначальное создание logo
            if (!_isLogoFileInit || !File.Exists(LogoFileName))
            {
                // The embedded image is written to a relative path in the current directory and
                // rewritten when this instance has not written it yet or the file is gone.
                Resources.galnerel_logo.Save(LogoFileName);
                _isLogoFileInit = true;
            }

            // The picture is embedded rather than linked and placed at left 3, top 3 with width
            // 115 and height 24 points.
            ExcelSheet.Shapes.AddPicture(LogoFileName, MsoTriState.msoFalse, MsoTriState.msoCTrue, 3, 3, 115, 24);
        }

        /// <summary>
        /// Set Sheet Title
        /// </summary>
        /// <param name="titleFieldsKey">Current(connected to this table) row</param>
        /// <param name="titleFieldsDictionary">Header fields</param>
        protected void SetTitle(int titleFieldsKey, Dictionary<int, string> titleFieldsDictionary)
        {
            // Keys are 1-based column numbers, all written into row titleFieldsKey with the title
            // style and wrapping.
            foreach (var title in titleFieldsDictionary)
            {
                ExcelRange = ExcelSheet.Range[GetExcelColumnName(title.Key) + titleFieldsKey];
                ExcelRange.Value2 = title.Value;
                ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
                ExcelRange.WrapText = true;
            }
        }

        /// <summary>
        /// Set Generic Value
        /// </summary>
        protected void SetValue(Range range, object value)
        {
            // A null range is ignored; a range of several cells is merged first so the value fills
            // the block.
            if (range == null) return;
            if (range.Cells.Count > 1)
            {
                range.Merge();
            }
            range.Value2 = value;
        }

        /// <summary>
        /// The default "@" format stores the value as text; the two-argument call binds to the
        /// overload without optional parameters, not to this one.
        /// </summary>
        protected void SetValue(Range range, object value, string format = "@")
        {
            if (range == null) return;
            if (range.Cells.Count > 1)
            {
                range.Merge();
            }
            // Format is set before the value so Excel does not convert the text on entry.
            range.NumberFormat = format;
            range.Value2 = value;
        }

        protected void SetValue(Range range, object value, XlHAlign hAlign, string format = "@", Style style = null)
        {
            if (range == null) return;
            if (range.Cells.Count > 1)
            {
                range.Merge();
            }
            // The style is applied before alignment and format, because assigning a style would
            // reset them.
            if (style != null) range.Style = style;
            range.HorizontalAlignment = hAlign;
            range.NumberFormat = format;
            range.Value2 = value;
        }

        /// <summary>
        /// Close edit mode
        /// </summary>
        /// <remarks>
        /// https://www.everythingexcel.com/how-to-exit-out-of-cell-edit-mode-in-excel
        /// </remarks>
        protected void CloseEditMode()
        {
            try
            {
                // Sends Esc to the focused window to cancel an active cell edit, then Enter; any
                // failure to send keys is swallowed.
                System.Windows.Forms.SendKeys.Flush();
                System.Windows.Forms.SendKeys.SendWait("{ESC}");
                System.Windows.Forms.SendKeys.Flush();
                System.Windows.Forms.SendKeys.SendWait("{ENTER}");
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Helper Methods
        /// </summary>
        /// <seealso cref="https://docs.microsoft.com/en-us/archive/blogs/rickbrew/word-excel-powerpoint-take-arguments-by-reference-good-things-for-libraries"/>
        protected virtual void UseFieldsForRows(
            int startColumn,
            int startRow,
            List<Tuple<string, SheetColumnSettings>[]> listData,
            bool useSettingForCell = false)
        {
            // Каждый (0, 100(n)) item из listData содержит данные в виде item1(data):item2(settings) только для одной строки
            // Предварительно иници (таким образом счетчик пагинации обнуляется)
            _pagination.Initialize(listData.Count, startRow, startColumn, listData.Count > 0 ? startColumn + listData[0].Length - 1 : startColumn, 100);

            // Производим очистку листа перед загрузкой
            PaginationCleanWorkspace();

            // Each inner array is one sheet row, and its position j maps to column startColumn +
            // j.
            foreach (Tuple<string, SheetColumnSettings>[] item in listData)
            {
                // Теперь каждый item содержит данные, то есть идет сбор данных
                for (int j = 0; item != null && j < item.Length; j++)
                {
                    if(item == null) continue;
                    var columnData = item[j]?.Item1;
                    var columnSettings = item[j]?.Item2;
                    
                    // Empty values and the literal "0" are written as empty strings, so zero
                    // values show as blank cells.
                    if (string.IsNullOrEmpty(columnData) || columnData == "0")
                    {
                        _pagination.SetValueForColumn(j, "");
                        continue;
                    }

                    if (columnSettings != null)
                    {
                        // Если cell содержит Formats.Numeric, то приводим ее к стандартному double 
                        if (columnSettings.Formats.Contains(EColumnFormattingType.Numeric))
                        {
                            columnData = columnData.ToDoubleString(null);
                        }

                        if (useSettingForCell)
                        {
                            // Общие координаты
                            string column = GetExcelColumnName(startColumn + j);
                            int row = _pagination.Data.rowCurrent;
                            string cellPos = string.Format("{0}{1}", column, row);
                            
                            // Settings are stored by cell address and applied later in
                            // PaginationApplyFormatting; the first entry for an address wins.
                            if (!_pagination.dicCellsSettings.ContainsKey(cellPos))
                            {
                                _pagination.dicCellsSettings.Add(cellPos, columnSettings);
                            }
                        }
                    }
                    
                    _pagination.SetValueForColumn(j, columnData);                        
                }
                
                // Добавляем style itemIndex для нынешнего ряда
                PaginationAddStyleForRow(0);
                
                // Goto next row
                PaginationNextItem(false);
            }

            // Styles go before formatting so named styles do not wipe number formats and
            // alignment.
            PaginationApplyStyles();
            PaginationApplyFormatting();
        }

        protected virtual void UseFieldsForColumn(
            int startColumn,
            int startRow,
            Tuple<string, SheetColumnSettings>[] arrData,
            bool useSettingForCell = false)
        {
            // Предварительно иници 
            _pagination.Initialize(arrData.Length, startRow, startColumn, startColumn, arrData.Length);

            // Производим очистку листа перед загрузкой
            PaginationCleanWorkspace();
            
            for (int i = 0; i < arrData.Length; i++)
            {
                // Null entries take no row and no style, but still count as processed items.
                if (arrData[i] == null)
                {
                    PaginationSkipItem();
                    continue;
                }

                var columnData = arrData[i]?.Item1;
                var columnSettings = arrData[i]?.Item2;

                // "0" becomes null, so the cell is left empty.
                if (columnData == "0")
                {
                    columnData = null;
                }
                else if (columnData != null)
                {
                    // Если cell содержит Formats.Numeric, то приводим ее к стандартному double 
                    if (columnSettings != null && columnSettings.Formats.Contains(EColumnFormattingType.Numeric))
                    {
                        columnData = columnData.ToDoubleString(null);
                    }

                    if (useSettingForCell && columnSettings != null)
                    {
                        // Общие координаты
                        string column = GetExcelColumnName(startColumn);
                        int row = _pagination.Data.rowCurrent;
                        string cellPos = string.Format("{0}{1}", column, row);

                        // Settings are stored by cell address and applied later in
                        // PaginationApplyFormatting; the first entry for an address wins.
                        if (!_pagination.dicCellsSettings.ContainsKey(cellPos))
                        {
                            _pagination.dicCellsSettings.Add(cellPos, columnSettings);
                        }
                    }
                }

                // Single column, so the value always goes into buffer column 0.
                _pagination.SetValueForColumn(0, columnData);

                // Добавляем style itemIndex для нынешнего ряда
                PaginationAddStyleForRow(0);

                // Goto next row
                PaginationNextItem(false);
            }
            
            PaginationApplyStyles();
            PaginationApplyFormatting();
        }

        /// <summary>
        /// Delete all charts
        /// </summary>
        protected void DeleteAllCharts()
        {
            // Removes every embedded chart on this sheet when at least one exists.
            var excelCharts = this.ExcelSheet.ChartObjects() as ChartObjects;
            if (excelCharts.Count > 0)
                excelCharts.Delete();
        }

        #endregion
    }
}
