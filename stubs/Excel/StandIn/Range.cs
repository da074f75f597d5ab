// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): Range over the in-memory worksheet
// cells, so the add-in runs without Excel. Value2 of one cell is the value itself; of a block it is a
// 1-based object[,] (both ways). Indexing follows Excel's default member (Item): Cells[r, c] is relative to
// the range, Columns[i] / Columns["C"] a column, Rows[i] a row, Cells["A1"] an address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Office.StandIn
{
    /// <summary>What a range counts and indexes by: cells, whole columns of it, or whole rows of it.</summary>
    public enum RangeKind
    {
        Cells,
        Columns,
        Rows,
    }

    /// <summary>The COM indexed property Worksheet.Range[Cell1, Cell2], as an object with an indexer.</summary>
    public sealed class RangeIndexer
    {
        private readonly Func<object, object, Excel.Range> _get;

        internal RangeIndexer(Func<object, object, Excel.Range> get)
        {
            _get = get;
        }

        /// <summary>Cell1: an address ("A1", "A1:C3", "A1:B1,A3:B3", "C:C", "2:2") or a Range; Cell2: the opposite corner.</summary>
        public Excel.Range this[object Cell1, object Cell2 = null] => _get(Cell1, Cell2);
    }

    /// <summary>An in-memory Excel range: one or more rectangular areas of a worksheet.</summary>
    public class StandInRange : Excel.Range, IEnumerable, IPropertyStore
    {
        /// <summary>Excel's #N/A as Value2 gives it (CVErr(xlErrNA)).</summary>
        public const int ErrorNA = -2146826246;

        private const long MaxArrayCells = 20000000;
        private const long MaxCellsCheckedForFormat = 10000;

        internal readonly Area[] Areas;

        internal StandInRange(StandInWorksheet sheet, RangeKind kind, params Area[] areas)
        {
            if (areas == null || areas.Length == 0) throw new ArgumentException("A range needs an area", nameof(areas));
            Worksheet = sheet;
            Kind = kind;
            Areas = areas;
        }

        public StandInWorksheet Worksheet { get; }
        public StandInApplication Application => Worksheet.Application;
        public RangeKind Kind { get; }
        internal Area First => Areas[0];

        /// <summary>"$A$1", "$A$1:$C$3", "$A$1:$B$1,$A$3:$B$3" (what Range.Address gives).</summary>
        public string Address => string.Join(",", Areas.Select(a => a.ToAbsoluteAddress()));

        public int AreaCount => Areas.Length;

        public override string ToString() => Worksheet.Name + "!" + Address;

        // ------------------------------------------------------------ navigation

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => GetItem(RowIndex, ColumnIndex);
            set => GetItem(RowIndex, ColumnIndex).Value2 = value;
        }

        internal StandInRange GetItem(object rowIndex, object columnIndex)
        {
            Area a = First;
            if (Args.IsMissing(columnIndex))
            {
                if (Args.IsMissing(rowIndex)) throw ExcelErrors.Com("Range item needs an index");
                if (rowIndex is string s) return ItemByText(s.Trim());
                int i = Index(rowIndex);
                switch (Kind)
                {
                    case RangeKind.Columns:
                        {
                            int col = a.Col1 + i - 1;
                            return new StandInRange(Worksheet, RangeKind.Columns, new Area(a.Row1, col, a.Row2, col));
                        }
                    case RangeKind.Rows:
                        {
                            int row = a.Row1 + i - 1;
                            return new StandInRange(Worksheet, RangeKind.Rows, new Area(row, a.Col1, row, a.Col2));
                        }
                    default:
                        {
                            int width = a.ColumnCount;
                            int row = a.Row1 + (i - 1) / width;
                            int col = a.Col1 + (i - 1) % width;
                            return Cell(row, col);
                        }
                }
            }
            int r = Index(rowIndex);
            int c = columnIndex is string letters ? A1.ColumnNumber(letters) : Index(columnIndex);
            return Cell(a.Row1 + r - 1, a.Col1 + c - 1);
        }

        private StandInRange ItemByText(string text)
        {
            Area a = First;
            switch (Kind)
            {
                case RangeKind.Columns when A1.TryParseColumn(text, out int c1) || text.Contains(":"):
                    {
                        int c2 = c1;
                        if (text.Contains(":"))
                        {
                            string[] ends = text.Split(':');
                            if (ends.Length != 2 || !A1.TryParseColumn(ends[0], out c1) || !A1.TryParseColumn(ends[1], out c2))
                                throw ExcelErrors.Com($"Bad column reference '{text}'");
                        }
                        return new StandInRange(Worksheet, RangeKind.Columns, new Area(a.Row1, a.Col1 + c1 - 1, a.Row2, a.Col1 + c2 - 1));
                    }
                case RangeKind.Rows when A1.TryParseRow(text, out int r1) || text.Contains(":"):
                    {
                        int r2 = r1;
                        if (text.Contains(":"))
                        {
                            string[] ends = text.Split(':');
                            if (ends.Length != 2 || !A1.TryParseRow(ends[0], out r1) || !A1.TryParseRow(ends[1], out r2))
                                throw ExcelErrors.Com($"Bad row reference '{text}'");
                        }
                        return new StandInRange(Worksheet, RangeKind.Rows, new Area(a.Row1 + r1 - 1, a.Col1, a.Row1 + r2 - 1, a.Col2));
                    }
                default:
                    {
                        // An address, taken relative to the range's upper-left cell (absolute on Worksheet.Cells).
                        List<Area> parsed = A1.ParseAreas(text);
                        Area[] moved = parsed.Select(p => new Area(p.Row1 + a.Row1 - 1, p.Col1 + a.Col1 - 1, p.Row2 + a.Row1 - 1, p.Col2 + a.Col1 - 1)).ToArray();
                        return new StandInRange(Worksheet, RangeKind.Cells, moved);
                    }
            }
        }

        private static int Index(object o)
        {
            if (Args.TryInt(o, out int i)) return i;
            if (o is string s && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            throw ExcelErrors.Com($"Bad range index: {o}");
        }

        private StandInRange Cell(int row, int col) => new StandInRange(Worksheet, RangeKind.Cells, new Area(row, col, row, col));

        public Excel.Range Cells => new StandInRange(Worksheet, RangeKind.Cells, Areas);
        public Excel.Range Columns => new StandInRange(Worksheet, RangeKind.Columns, Areas);
        public Excel.Range Rows => new StandInRange(Worksheet, RangeKind.Rows, Areas);

        public Excel.Range EntireColumn =>
            new StandInRange(Worksheet, RangeKind.Columns, Areas.Select(a => new Area(1, a.Col1, Area.MaxRows, a.Col2)).ToArray());

        public Excel.Range EntireRow =>
            new StandInRange(Worksheet, RangeKind.Rows, Areas.Select(a => new Area(a.Row1, 1, a.Row2, Area.MaxColumns)).ToArray());

        /// <summary>Cells for a plain range, columns for Columns, rows for Rows.</summary>
        public int Count
        {
            get
            {
                long n = 0;
                foreach (Area a in Areas)
                    n += Kind == RangeKind.Columns ? a.ColumnCount : Kind == RangeKind.Rows ? a.RowCount : a.CellCount;
                if (n > int.MaxValue) throw new OverflowException("Range.Count overflows (use a smaller range)");
                return (int)n;
            }
        }

        public int Row => First.Row1;
        public int Column => First.Col1;

        public IEnumerator GetEnumerator()
        {
            foreach (Area a in Areas)
            {
                switch (Kind)
                {
                    case RangeKind.Columns:
                        for (int c = a.Col1; c <= a.Col2; c++)
                            yield return new StandInRange(Worksheet, RangeKind.Columns, new Area(a.Row1, c, a.Row2, c));
                        break;
                    case RangeKind.Rows:
                        for (int r = a.Row1; r <= a.Row2; r++)
                            yield return new StandInRange(Worksheet, RangeKind.Rows, new Area(r, a.Col1, r, a.Col2));
                        break;
                    default:
                        for (int r = a.Row1; r <= a.Row2; r++)
                            for (int c = a.Col1; c <= a.Col2; c++)
                                yield return Cell(r, c);
                        break;
                }
            }
        }

        // ------------------------------------------------------------ values

        /// <summary>One cell: its value (number as double, text, bool, dates as OLE doubles) or null. A block: object[,] from index 1.</summary>
        public dynamic Value2
        {
            get => ReadValues(true);
            set => WriteValues((object)value);
        }

        /// <summary>As Value2, but dates come back as DateTime.</summary>
        public dynamic Value
        {
            get => ReadValues(false);
            set => WriteValues((object)value);
        }

        /// <summary>
        /// RangeValueDataType is ignored and the value is written as with Value. Excel also reads
        /// this argument, for example to take an XML spreadsheet.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value) => WriteValues(value);

        public object get_Value(object RangeValueDataType = null) => ReadValues(false);

        private object ReadValues(bool value2)
        {
            Area a = First;
            if (a.IsSingleCell)
            {
                object v = Worksheet.GetValue(a.Row1, a.Col1);
                return value2 ? CellValues.ForValue2(v) : v;
            }
            if (a.CellCount > MaxArrayCells) throw ExcelErrors.Com($"Range {a} is too large to read as an array");
            Array arr = Array.CreateInstance(typeof(object), new[] { a.RowCount, a.ColumnCount }, new[] { 1, 1 });
            foreach (Tuple<int, int, object> cell in Worksheet.ValuesIn(a))
                arr.SetValue(value2 ? CellValues.ForValue2(cell.Item3) : cell.Item3, cell.Item1 - a.Row1 + 1, cell.Item2 - a.Col1 + 1);
            return arr;
        }

        private void WriteValues(object value)
        {
            if (value is Array arr)
            {
                foreach (Area a in Areas) WriteArray(a, arr);
                return;
            }
            object v = CellValues.Normalize(value);
            foreach (Area a in Areas)
            {
                if (v == null)
                {
                    Worksheet.ClearContents(a);
                    continue;
                }
                if (a.CellCount > MaxArrayCells) throw ExcelErrors.Com($"Range {a} is too large to fill");
                bool merges = Worksheet.HasMerges;
                for (int r = a.Row1; r <= a.Row2; r++)
                    for (int c = a.Col1; c <= a.Col2; c++)
                    {
                        if (merges && IsHiddenByMerge(r, c)) continue;
                        Worksheet.SetValue(r, c, v);
                    }
            }
        }

        private bool IsHiddenByMerge(int r, int c)
        {
            Area? m = Worksheet.MergeAreaOf(r, c);
            return m.HasValue && (m.Value.Row1 != r || m.Value.Col1 != c);
        }

        /// <summary>
        /// Writes an array from its upper-left: a 1-D array is one row. A dimension of length 1 repeats
        /// across the range; cells past the array get #N/A, as in Excel.
        /// </summary>
        private void WriteArray(Area a, Array arr)
        {
            int rows, cols, lb0, lb1;
            if (arr.Rank == 1)
            {
                rows = 1;
                cols = arr.GetLength(0);
                lb0 = 0;
                lb1 = arr.GetLowerBound(0);
            }
            else if (arr.Rank == 2)
            {
                rows = arr.GetLength(0);
                cols = arr.GetLength(1);
                lb0 = arr.GetLowerBound(0);
                lb1 = arr.GetLowerBound(1);
            }
            else throw ExcelErrors.Com("Only 1-D and 2-D arrays can be written to a range");
            if (rows == 0 || cols == 0) return;
            if (a.CellCount > MaxArrayCells) throw ExcelErrors.Com($"Range {a} is too large to fill");
            for (int r = 0; r < a.RowCount; r++)
            {
                for (int c = 0; c < a.ColumnCount; c++)
                {
                    int ar = rows == 1 ? 0 : r;
                    int ac = cols == 1 ? 0 : c;
                    if (ar >= rows || ac >= cols)
                    {
                        Worksheet.SetValue(a.Row1 + r, a.Col1 + c, ErrorNA);
                        continue;
                    }
                    object v = arr.Rank == 1 ? arr.GetValue(lb1 + ac) : arr.GetValue(lb0 + ar, lb1 + ac);
                    Worksheet.SetValue(a.Row1 + r, a.Col1 + c, CellValues.Normalize(v));
                }
            }
        }

        /// <summary>Formula text of one cell ("=..." or the constant as text, "" when empty), or object[,] of them.</summary>
        public dynamic Formula
        {
            get
            {
                Area a = First;
                if (a.IsSingleCell) return Worksheet.GetFormula(a.Row1, a.Col1);
                if (a.CellCount > MaxArrayCells) throw ExcelErrors.Com($"Range {a} is too large to read as an array");
                Array arr = Array.CreateInstance(typeof(object), new[] { a.RowCount, a.ColumnCount }, new[] { 1, 1 });
                for (int r = a.Row1; r <= a.Row2; r++)
                    for (int c = a.Col1; c <= a.Col2; c++)
                        arr.SetValue(Worksheet.GetFormula(r, c), r - a.Row1 + 1, c - a.Col1 + 1);
                return arr;
            }
            set
            {
                object f = value;
                foreach (Area a in Areas)
                {
                    if (a.CellCount > MaxArrayCells) throw ExcelErrors.Com($"Range {a} is too large to fill");
                    for (int r = a.Row1; r <= a.Row2; r++)
                        for (int c = a.Col1; c <= a.Col2; c++)
                        {
                            object item = f;
                            if (f is Array arr && arr.Rank == 2)
                            {
                                int ar = r - a.Row1, ac = c - a.Col1;
                                if (ar >= arr.GetLength(0) || ac >= arr.GetLength(1)) continue;
                                item = arr.GetValue(arr.GetLowerBound(0) + ar, arr.GetLowerBound(1) + ac);
                            }
                            Worksheet.SetFormula(r, c, item);
                        }
                }
            }
        }

        /// <summary>True when the range's first area is one merged area.</summary>
        public dynamic MergeCells
        {
            get
            {
                // This only gives true or false. Excel gives null when the range holds both merged
                // and unmerged cells.
                Area? m = Worksheet.MergeAreaOf(First.Row1, First.Col1);
                return m.HasValue && m.Value.Contains(First);
            }
        }

        // ------------------------------------------------------------ sizes and position (points)

        /// <summary>Width of the columns in characters (standard 8.43); null when they differ.</summary>
        public dynamic ColumnWidth
        {
            get
            {
                Area a = First;
                double w = Worksheet.ColumnWidth(a.Col1);
                for (int c = a.Col1 + 1; c <= a.Col2; c++)
                    if (Worksheet.ColumnWidth(c) != w) return null;
                return w;
            }
            set
            {
                double w = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                foreach (Area a in Areas)
                    for (int c = a.Col1; c <= a.Col2; c++) Worksheet.SetColumnWidth(c, w);
            }
        }

        /// <summary>Height of the rows in points (standard 15); null when they differ.</summary>
        public dynamic RowHeight
        {
            get
            {
                Area a = First;
                double h = Worksheet.RowHeight(a.Row1);
                for (int r = a.Row1 + 1; r <= a.Row2; r++)
                    if (Worksheet.RowHeight(r) != h) return null;
                return h;
            }
            set
            {
                double h = Convert.ToDouble((object)value, CultureInfo.InvariantCulture);
                foreach (Area a in Areas)
                    for (int r = a.Row1; r <= a.Row2; r++) Worksheet.SetRowHeight(r, h);
            }
        }

        /// <summary>True when no row of the range has a height of its own; setting true drops them.</summary>
        public dynamic UseStandardHeight
        {
            get
            {
                Area a = First;
                for (int r = a.Row1; r <= a.Row2; r++)
                    if (Worksheet.HasCustomRowHeight(r)) return false;
                return true;
            }
            set
            {
                if (!Args.ToBool((object)value)) return;
                foreach (Area a in Areas) Worksheet.ResetRowHeights(a.Row1, a.Row2);
            }
        }

        public dynamic Left => Worksheet.LeftOf(First.Col1);
        public dynamic Top => Worksheet.TopOf(First.Row1);
        public dynamic Width => Worksheet.LeftOf(First.Col2 + 1) - Worksheet.LeftOf(First.Col1);
        public dynamic Height => Worksheet.TopOf(First.Row2 + 1) - Worksheet.TopOf(First.Row1);

        // ------------------------------------------------------------ formatting

        /// <summary>The Style object applied (the workbook's Normal style if none). Takes a Style or a style name.</summary>
        public dynamic Style
        {
            get => ReadFormat(FormatDefaults.Style);
            set
            {
                object v = value;
                if (v is string name)
                {
                    v = Worksheet.Workbook.StyleCollection.Find(name);
                    if (v == null) throw ExcelErrors.Com($"No style named '{name}'");
                }
                else if (v != null && !(v is StandInStyle)) throw ExcelErrors.Com("Range.Style takes a Style or a style name");
                WriteFormat(FormatDefaults.Style, v);
            }
        }

        public dynamic NumberFormat { get => ReadFormat("NumberFormat"); set => WriteFormat("NumberFormat", (object)value); }
        public dynamic HorizontalAlignment { get => ReadFormat("HorizontalAlignment"); set => WriteFormat("HorizontalAlignment", (object)value); }
        public dynamic VerticalAlignment { get => ReadFormat("VerticalAlignment"); set => WriteFormat("VerticalAlignment", (object)value); }
        public dynamic WrapText { get => ReadFormat("WrapText"); set => WriteFormat("WrapText", (object)value); }

        public Excel.Font Font => new StandInFont(this);
        public Excel.Interior Interior => new StandInInterior(this);
        public Excel.Borders Borders => new StandInBorders(this);

        /// <summary>The value every cell of the first area has for the key, or null when they differ.</summary>
        private object ReadFormat(string key)
        {
            Area a = First;
            object v = Worksheet.GetFormat(key, a.Row1, a.Col1);
            // Beyond 10,000 cells, only the upper-left cell is read, so a large range with mixed
            // formatting still gives a value. Excel gives null whenever the cells differ.
            if (a.IsSingleCell || a.CellCount > MaxCellsCheckedForFormat) return v;
            for (int r = a.Row1; r <= a.Row2; r++)
                for (int c = a.Col1; c <= a.Col2; c++)
                    if (!Equals(Worksheet.GetFormat(key, r, c), v)) return null;
            return v;
        }

        private void WriteFormat(string key, object value)
        {
            foreach (Area a in Areas) Worksheet.SetFormat(key, a, value);
        }

        object IPropertyStore.Get(string key) => ReadFormat(key);
        void IPropertyStore.Set(string key, object value) => WriteFormat(key, value);

        // ------------------------------------------------------------ comments and links

        public Excel.Comment Comment => Worksheet.GetComment(First.Row1, First.Col1);

        public Excel.Comment AddComment(object Text = null)
        {
            string text = Args.IsMissing(Text) ? "" : Convert.ToString(Text, CultureInfo.InvariantCulture);
            return Worksheet.AddComment(First.Row1, First.Col1, text);
        }

        public Excel.Hyperlinks Hyperlinks => new StandInHyperlinks(this);

        // ------------------------------------------------------------ actions

        /// <summary>Merges each area (each row of each area when Across is true); only the upper-left value stays.</summary>
        public void Merge(object Across = null)
        {
            bool across = Args.ToBool(Across);
            foreach (Area a in Areas)
            {
                if (across)
                {
                    for (int r = a.Row1; r <= a.Row2; r++) Worksheet.Merge(new Area(r, a.Col1, r, a.Col2));
                }
                else Worksheet.Merge(a);
            }
        }

        public void UnMerge()
        {
            foreach (Area a in Areas) Worksheet.UnMerge(a);
        }

        /// <summary>Clears values, formulas, comments and formats.</summary>
        public dynamic Clear()
        {
            foreach (Area a in Areas) Worksheet.ClearAll(a);
            return true;
        }

        /// <summary>Clears values and formulas.</summary>
        public dynamic ClearContents()
        {
            foreach (Area a in Areas) Worksheet.ClearContents(a);
            return true;
        }

        /// <summary>On columns: width from the longest text in each column; on rows: standard height. Fails on plain cells, as in Excel.</summary>
        public dynamic AutoFit()
        {
            switch (Kind)
            {
                case RangeKind.Columns:
                    foreach (Area a in Areas)
                    {
                        Dictionary<int, int> longest = Worksheet.LongestByColumn(a.Col1, a.Col2);
                        for (int c = a.Col1; c <= a.Col2; c++)
                        {
                            // The width here is the character count plus 0.71, capped at 255, and
                            // the font is not measured. Excel measures the displayed text in its
                            // own font.
                            if (longest.TryGetValue(c, out int len) && len > 0) Worksheet.SetColumnWidth(c, Math.Min(255, len + 0.71));
                            else if (Worksheet.ColumnWidth(c) != StandInWorksheet.StandardColumnWidth) Worksheet.SetColumnWidth(c, StandInWorksheet.StandardColumnWidth);
                        }
                    }
                    return true;
                case RangeKind.Rows:
                    // Rows go back to the standard height whatever their font size or wrapped text
                    // holds. Excel instead fits each row to its tallest content.
                    foreach (Area a in Areas) Worksheet.ResetRowHeights(a.Row1, a.Row2);
                    return true;
                default:
                    throw ExcelErrors.Com("AutoFit method of Range class failed (use Columns or Rows)");
            }
        }

        /// <summary>Makes this the sheet's selection; its upper-left cell becomes the sheet's active cell.</summary>
        public dynamic Select()
        {
            // The sheet is not checked for being active here. In Excel, Range.Select fails on a
            // sheet that is not the active sheet.
            Worksheet.Selection = this;
            Worksheet.ActiveRow = First.Row1;
            Worksheet.ActiveColumn = First.Col1;
            Worksheet.SelectCount++;
            return true;
        }

        /// <summary>Outline grouping: recorded in Worksheet.Groups.</summary>
        public dynamic Group(object Start = null, object End = null, object By = null, object Periods = null)
        {
            // Nothing is outlined or hidden, only the first area is recorded, and Start, End, By
            // and Periods are ignored. Excel uses those arguments when it groups a PivotTable
            // field.
            lock (Worksheet.Sync) Worksheet.Groups.Add(First);
            return true;
        }
    }
}
