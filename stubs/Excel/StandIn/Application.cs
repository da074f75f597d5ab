// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): the application, its workbooks and
// their sheets, kept in memory so the add-in runs without Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;

namespace Office.StandIn
{
    /// <summary>
    /// The Excel application. Start with no workbook, as Excel does when an add-in loads:
    /// <code>
    /// var app = new StandInApplication();
    /// Excel.Workbook book = app.Workbooks.Add(Type.Missing);    // "Book1" with "Sheet1"
    /// dynamic sheet = app.ActiveSheet;
    /// sheet.Cells[1, 1].Value2 = 5;                             // reads back 5.0
    /// object[,] block = app.ActiveSheetObject.Range["A1", "C3"].Value2;   // 1-based
    /// </code>
    /// </summary>
    public class StandInApplication : Excel.Application
    {
        internal readonly object Sync = new object();
        private readonly List<StandInWorkbook> _books = new List<StandInWorkbook>();
        private int _nextBook;

        public StandInApplication()
        {
            Workbooks = new StandInWorkbooks(this);
            ActiveWindow = new StandInWindow(this);
            Dialogs = new StandInDialogs(this);
            WorksheetFunction = new StandInWorksheetFunction();
        }

        internal List<StandInWorkbook> BookList => _books;

        // ------------------------------------------------------------ workbooks and sheets

        public Excel.Workbooks Workbooks { get; }

        public Excel.Workbook ActiveWorkbook => ActiveWorkbookObject;
        public StandInWorkbook ActiveWorkbookObject { get; internal set; }

        /// <summary>The active sheet of the active workbook (null with no workbook).</summary>
        public dynamic ActiveSheet => ActiveSheetObject;
        public StandInWorksheet ActiveSheetObject => ActiveWorkbookObject?.ActiveSheetObject;

        /// <summary>The active sheet's active cell (the last Select), null with no workbook.</summary>
        public Excel.Range ActiveCell
        {
            get
            {
                StandInWorksheet sheet = ActiveSheetObject;
                if (sheet == null) return null;
                return new StandInRange(sheet, RangeKind.Cells, new Area(sheet.ActiveRow, sheet.ActiveColumn, sheet.ActiveRow, sheet.ActiveColumn));
            }
        }

        public Excel.Window ActiveWindow { get; }

        /// <summary>The sheets of the active workbook (null with no workbook).</summary>
        public Excel.Sheets Sheets => ActiveWorkbookObject?.Worksheets;

        /// <summary>The worksheets of the active workbook (null with no workbook).</summary>
        public Excel.Sheets Worksheets => ActiveWorkbookObject?.Worksheets;

        internal string NextBookName() => "Book" + (++_nextBook);

        // ------------------------------------------------------------ services

        public Excel.Dialogs Dialogs { get; }
        public Excel.WorksheetFunction WorksheetFunction { get; }

        /// <summary>Built-in dialogs shown, in order (Dialogs[...].Show()).</summary>
        public List<Excel.XlBuiltInDialog> ShownDialogs { get; } = new List<Excel.XlBuiltInDialog>();

        /// <summary>How many times CalculateFullRebuild was called.</summary>
        public int CalculateFullRebuildCount { get; private set; }

        /// <summary>
        /// Only counts the call; no cell is recalculated, whereas Excel's CalculateFullRebuild
        /// rebuilds all formula dependencies and recalculates every open workbook.
        /// </summary>
        public void CalculateFullRebuild()
        {
            CalculateFullRebuildCount++;
        }

        // ------------------------------------------------------------ plain settings

        public Excel.XlCalculation Calculation { get; set; } = Excel.XlCalculation.xlCalculationAutomatic;
        /// <summary>
        /// In Excel these switches change what is shown on screen, whether alerts and events fire
        /// and whether the user can interact; here each is a plain property that only keeps the
        /// value last set.
        /// </summary>
        public bool DisplayScrollBars { get; set; } = true;
        public bool DisplayStatusBar { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool Interactive { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;

        /// <summary>Main window handle; 0 by default (a host with a window may set it).</summary>
        public int Hwnd { get; set; }
    }

    /// <summary>Application.Workbooks.</summary>
    public class StandInWorkbooks : Excel.Workbooks
    {
        private readonly StandInApplication _app;

        internal StandInWorkbooks(StandInApplication app)
        {
            _app = app;
        }

        public int Count { get { lock (_app.Sync) return _app.BookList.Count; } }

        /// <summary>1-based index or name.</summary>
        public StandInWorkbook this[object Index]
        {
            get
            {
                lock (_app.Sync)
                {
                    if (Args.TryInt(Index, out int i))
                    {
                        if (i < 1 || i > _app.BookList.Count) throw ExcelErrors.Com($"No workbook #{i}");
                        return _app.BookList[i - 1];
                    }
                    string name = Convert.ToString(Index, CultureInfo.InvariantCulture);
                    return _app.BookList.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
                           ?? throw ExcelErrors.Com($"No workbook '{name}'");
                }
            }
        }

        /// <summary>
        /// A new workbook, made active. No template: "BookN" with one sheet "Sheet1". A template path: the
        /// workbook is named after the file ("Covid_x.xlsx" → "Covid_x1"); if the file holds CSV text its
        /// cells are filled into one sheet named after the file, otherwise the workbook has one empty sheet.
        /// A missing file fails, as in Excel.
        /// </summary>
        public Excel.Workbook Add(object Template = null)
        {
            StandInWorkbook book;
            lock (_app.Sync)
            {
                if (Template is string path && path.Length > 0)
                {
                    if (!File.Exists(path)) throw ExcelErrors.Com($"Sorry, we couldn't find {path}.");
                    string baseName = Path.GetFileNameWithoutExtension(path);
                    if (string.IsNullOrEmpty(baseName)) baseName = "Book";
                    List<List<object>> rows = TemplateFile.TryReadCsv(path);
                    string sheetName = rows != null ? SheetNameFrom(baseName) : "Sheet1";
                    book = new StandInWorkbook(_app, baseName + "1", sheetName) { TemplatePath = path };
                    if (rows != null) TemplateFile.Fill(book.SheetList[0], rows);
                }
                else
                {
                    book = new StandInWorkbook(_app, _app.NextBookName(), "Sheet1");
                }
                _app.BookList.Add(book);
                _app.ActiveWorkbookObject = book;
            }
            return book;
        }

        private static string SheetNameFrom(string baseName)
        {
            var sb = new StringBuilder();
            foreach (char ch in baseName)
                if ("[]:*?/\\".IndexOf(ch) < 0) sb.Append(ch);
            string s = sb.ToString();
            if (s.Length > 31) s = s.Substring(0, 31);
            return s.Length == 0 ? "Sheet1" : s;
        }

        public IEnumerator GetEnumerator()
        {
            lock (_app.Sync) return _app.BookList.ToArray().GetEnumerator();
        }
    }

    /// <summary>A workbook in memory.</summary>
    public class StandInWorkbook : Excel.Workbook
    {
        private readonly List<StandInWorksheet> _sheets = new List<StandInWorksheet>();
        private int _nextSheet;

        internal StandInWorkbook(StandInApplication app, string name, string firstSheetName)
        {
            Application = app;
            Name = name;
            StyleCollection = new StandInStyles();
            Worksheets = new StandInSheets(this);
            var first = new StandInWorksheet(this, firstSheetName);
            _sheets.Add(first);
            _nextSheet = 1;
            ActiveSheetObject = first;
        }

        public StandInApplication Application { get; }
        public string Name { get; set; }

        /// <summary>The template path given to Workbooks.Add, if any.</summary>
        public string TemplatePath { get; internal set; }

        public Excel.Styles Styles => StyleCollection;
        internal StandInStyles StyleCollection { get; }

        public StandInSheets Worksheets { get; }
        public StandInSheets Sheets => Worksheets;

        internal List<StandInWorksheet> SheetList => _sheets;

        public dynamic ActiveSheet => ActiveSheetObject;
        public StandInWorksheet ActiveSheetObject { get; internal set; }

        public bool IsClosed { get; private set; }

        public void Activate()
        {
            Application.ActiveWorkbookObject = this;
        }

        /// <summary>Closes the workbook (no saving); the next one becomes active.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // SaveChanges, Filename and RouteWorkbook are ignored and nothing is written; in
            // Excel, SaveChanges true saves the workbook, to Filename when one is given.
            lock (Application.Sync)
            {
                Application.BookList.Remove(this);
                IsClosed = true;
                if (Application.ActiveWorkbookObject == this) Application.ActiveWorkbookObject = Application.BookList.LastOrDefault();
            }
        }

        internal string NextSheetName()
        {
            string name;
            do name = "Sheet" + (++_nextSheet);
            while (_sheets.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)));
            return name;
        }

        internal void RemoveSheet(StandInWorksheet sheet)
        {
            lock (Application.Sync)
            {
                if (_sheets.Count == 1 && _sheets[0] == sheet) throw ExcelErrors.Com("A workbook must contain at least one visible worksheet");
                int i = _sheets.IndexOf(sheet);
                if (i < 0) return;
                _sheets.RemoveAt(i);
                if (ActiveSheetObject == sheet) ActiveSheetObject = _sheets[Math.Min(i, _sheets.Count - 1)];
            }
        }

        public override string ToString() => Name;
    }

    /// <summary>Workbook.Worksheets / Application.Worksheets / Application.Sheets.</summary>
    public class StandInSheets : Excel.Sheets
    {
        private readonly StandInWorkbook _book;

        internal StandInSheets(StandInWorkbook book)
        {
            _book = book;
        }

        public int Count { get { lock (_book.Application.Sync) return _book.SheetList.Count; } }

        /// <summary>1-based index or name.</summary>
        public StandInWorksheet this[object Index]
        {
            get
            {
                lock (_book.Application.Sync)
                {
                    if (Args.TryInt(Index, out int i))
                    {
                        if (i < 1 || i > _book.SheetList.Count) throw ExcelErrors.Com($"No sheet #{i}");
                        return _book.SheetList[i - 1];
                    }
                    string name = Convert.ToString(Index, CultureInfo.InvariantCulture);
                    return _book.SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                           ?? throw ExcelErrors.Com($"No sheet '{name}'");
                }
            }
        }

        /// <summary>
        /// Adds Count (default 1) new sheets "SheetN" before Before, after After, or else before the active
        /// sheet; the (last) new sheet becomes active and is returned.
        /// </summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Type is never read, so every added sheet is a worksheet; Excel adds a chart sheet or
            // another kind of sheet when Type names one.
            int count = Args.IsMissing(Count) ? 1 : Convert.ToInt32(Count, CultureInfo.InvariantCulture);
            if (count < 1) throw ExcelErrors.Com("Sheets.Add: Count must be at least 1");
            StandInWorksheet added = null;
            lock (_book.Application.Sync)
            {
                for (int n = 0; n < count; n++)
                {
                    int at;
                    if (Before is StandInWorksheet before) at = _book.SheetList.IndexOf(before);
                    else if (After is StandInWorksheet after) at = _book.SheetList.IndexOf(after) + 1;
                    else at = _book.ActiveSheetObject != null ? _book.SheetList.IndexOf(_book.ActiveSheetObject) : 0;
                    if (at < 0 || at > _book.SheetList.Count) at = _book.SheetList.Count;
                    added = new StandInWorksheet(_book, _book.NextSheetName());
                    _book.SheetList.Insert(at, added);
                    _book.ActiveSheetObject = added;
                    Before = added;
                    After = null;
                }
            }
            return added;
        }

        public IEnumerator GetEnumerator()
        {
            lock (_book.Application.Sync) return _book.SheetList.ToArray().GetEnumerator();
        }
    }

    /// <summary>Application.Dialogs: Show() only records the dialog.</summary>
    public class StandInDialogs : Excel.Dialogs
    {
        private readonly StandInApplication _app;

        internal StandInDialogs(StandInApplication app)
        {
            _app = app;
        }

        public Excel.Dialog this[Excel.XlBuiltInDialog Index] => new StandInDialog(_app, Index);
    }

    public class StandInDialog : Excel.Dialog
    {
        private readonly StandInApplication _app;

        internal StandInDialog(StandInApplication app, Excel.XlBuiltInDialog id)
        {
            _app = app;
            Id = id;
        }

        public Excel.XlBuiltInDialog Id { get; }

        /// <summary>Records the dialog in Application.ShownDialogs and returns true (as if OK was pressed).</summary>
        public bool Show(object Arg1 = null)
        {
            lock (_app.Sync) _app.ShownDialogs.Add(Id);
            return true;
        }
    }

    /// <summary>Application.WorksheetFunction, computing as Excel does.</summary>
    public class StandInWorksheetFunction : Excel.WorksheetFunction
    {
        /// <summary>
        /// PERCENTILE (inclusive): the k-th percentile of the numbers in Arg1 (a Range, an array or a number;
        /// text, booleans and empty cells in ranges are skipped), interpolating between ranks. Fails like
        /// Excel (COMException) with no numbers or k outside 0..1.
        /// </summary>
        public double Percentile(object Arg1, object Arg2)
        {
            var numbers = new List<double>();
            Collect(Arg1, numbers);
            double k = Convert.ToDouble(Arg2, CultureInfo.InvariantCulture);
            if (numbers.Count == 0 || k < 0 || k > 1 || double.IsNaN(k))
                throw ExcelErrors.Com("Unable to get the Percentile property of the WorksheetFunction class");
            numbers.Sort();
            double pos = k * (numbers.Count - 1);
            int lo = (int)Math.Floor(pos);
            if (lo >= numbers.Count - 1) return numbers[numbers.Count - 1];
            return numbers[lo] + (pos - lo) * (numbers[lo + 1] - numbers[lo]);
        }

        private static void Collect(object arg, List<double> numbers)
        {
            switch (arg)
            {
                case null:
                    return;
                case StandInRange range:
                    foreach (Area a in range.Areas)
                        foreach (Tuple<int, int, object> cell in range.Worksheet.ValuesIn(a))
                        {
                            if (cell.Item3 is double d) numbers.Add(d);
                            else if (cell.Item3 is DateTime dt) numbers.Add(dt.ToOADate());
                        }
                    return;
                case string _:
                case bool _:
                    throw ExcelErrors.Com("Unable to get the Percentile property of the WorksheetFunction class");
                case Array arr:
                    foreach (object o in arr)
                    {
                        object v = CellValues.Normalize(o);
                        if (v is double d) numbers.Add(d);
                    }
                    return;
                default:
                    object n = CellValues.Normalize(arg);
                    if (n is double x) numbers.Add(x);
                    else throw ExcelErrors.Com("Unable to get the Percentile property of the WorksheetFunction class");
                    return;
            }
        }
    }

    /// <summary>Reads a template file given to Workbooks.Add when it holds CSV text.</summary>
    internal static class TemplateFile
    {
        /// <summary>The rows of a CSV/text file (',' ';' or tab separated), or null when it is missing, binary or a zip (xlsx).</summary>
        public static List<List<object>> TryReadCsv(string path)
        {
            byte[] bytes;
            try
            {
                if (!File.Exists(path)) return null;
                bytes = File.ReadAllBytes(path);
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
            if (bytes.Length == 0) return null;
            if (bytes.Length >= 2 && bytes[0] == (byte)'P' && bytes[1] == (byte)'K') return null; // xlsx is a zip
            if (Array.IndexOf(bytes, (byte)0) >= 0) return null; // binary (xls, images...)
            string text;
            try
            {
                text = new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                text = Encoding.GetEncoding(28591).GetString(bytes);
            }
            if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            int last = lines.Length;
            while (last > 0 && lines[last - 1].Length == 0) last--;
            if (last == 0) return null;
            char sep = PickSeparator(lines[0]);
            var rows = new List<List<object>>();
            for (int i = 0; i < last; i++) rows.Add(SplitLine(lines[i], sep).Select(ToCell).ToList());
            return rows;
        }

        public static void Fill(StandInWorksheet sheet, List<List<object>> rows)
        {
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Count && c < Area.MaxColumns; c++)
                    sheet.SetValue(r + 1, c + 1, rows[r][c]);
        }

        private static char PickSeparator(string firstLine)
        {
            int commas = firstLine.Count(ch => ch == ','), semis = firstLine.Count(ch => ch == ';'), tabs = firstLine.Count(ch => ch == '\t');
            if (tabs > commas && tabs > semis) return '\t';
            return semis > commas ? ';' : ',';
        }

        private static IEnumerable<string> SplitLine(string line, char sep)
        {
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else cell.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == sep) { yield return cell.ToString(); cell.Clear(); }
                else cell.Append(ch);
            }
            yield return cell.ToString();
        }

        private static object ToCell(string text)
        {
            if (text.Length == 0) return null;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            return text;
        }
    }
}
