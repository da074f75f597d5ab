// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): an in-memory worksheet (cell
// values, formulas, formats, merges, comments, pictures, hyperlinks, charts) so the add-in runs without
// Excel.
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Office.StandIn
{
    /// <summary>One cell's contents.</summary>
    internal sealed class Cell
    {
        public object Value;
        public string Formula;
        public StandInComment Comment;
        public bool IsEmpty => Value == null && Formula == null && Comment == null;
    }

    /// <summary>Formatting kept per key for cells and cell areas; the latest write that covers a cell wins.</summary>
    internal sealed class FormatStore
    {
        internal static readonly object Cleared = new object();

        private sealed class AreaEntry
        {
            public Area Area;
            public long Seq;
            public object Value;
        }

        private struct Entry
        {
            public long Seq;
            public object Value;
        }

        private sealed class KeyFormats
        {
            public readonly Dictionary<long, Entry> Cells = new Dictionary<long, Entry>();
            public readonly List<AreaEntry> Areas = new List<AreaEntry>();
        }

        private readonly Dictionary<string, KeyFormats> _keys = new Dictionary<string, KeyFormats>();
        private long _seq;

        public IEnumerable<string> Keys => _keys.Keys.ToList();

        public void Set(string key, Area area, object value)
        {
            if (!_keys.TryGetValue(key, out KeyFormats kf)) _keys[key] = kf = new KeyFormats();
            long seq = ++_seq;
            if (area.IsSingleCell)
            {
                kf.Cells[StandInWorksheet.CellKey(area.Row1, area.Col1)] = new Entry { Seq = seq, Value = value };
                return;
            }
            kf.Areas.RemoveAll(a => area.Contains(a.Area));
            if (area.CellCount <= kf.Cells.Count)
            {
                for (int r = area.Row1; r <= area.Row2; r++)
                    for (int c = area.Col1; c <= area.Col2; c++)
                        kf.Cells.Remove(StandInWorksheet.CellKey(r, c));
            }
            else
            {
                foreach (long k in kf.Cells.Keys.ToList())
                {
                    StandInWorksheet.FromCellKey(k, out int r, out int c);
                    if (area.Contains(r, c)) kf.Cells.Remove(k);
                }
            }
            kf.Areas.Add(new AreaEntry { Area = area, Seq = seq, Value = value });
        }

        /// <summary>The latest value written for <paramref name="key"/> over the cell, and when (-1: never).</summary>
        public bool TryGet(string key, int row, int col, out object value, out long seq)
        {
            value = null;
            seq = -1;
            if (!_keys.TryGetValue(key, out KeyFormats kf)) return false;
            if (kf.Cells.TryGetValue(StandInWorksheet.CellKey(row, col), out Entry e))
            {
                value = e.Value;
                seq = e.Seq;
            }
            for (int i = kf.Areas.Count - 1; i >= 0; i--)
            {
                AreaEntry a = kf.Areas[i];
                if (a.Seq <= seq) break;
                if (a.Area.Contains(row, col))
                {
                    value = a.Value;
                    seq = a.Seq;
                    break;
                }
            }
            return seq >= 0;
        }

        public void Clear(Area area)
        {
            foreach (string key in Keys) Set(key, area, Cleared);
        }
    }

    /// <summary>An in-memory worksheet.</summary>
    public class StandInWorksheet : Excel.Worksheet
    {
        public const double StandardColumnWidth = 8.43;
        public const double StandardRowHeight = 15.0;

        private readonly Dictionary<long, Cell> _cells = new Dictionary<long, Cell>();
        private readonly FormatStore _formats = new FormatStore();
        private readonly List<Area> _merges = new List<Area>();
        private readonly Dictionary<int, double> _columnWidths = new Dictionary<int, double>();
        private readonly Dictionary<int, double> _rowHeights = new Dictionary<int, double>();
        private string _name;
        private StandInVstoWorksheet _vsto;

        internal StandInWorksheet(StandInWorkbook workbook, string name)
        {
            Workbook = workbook;
            _name = name;
            Shapes = new StandInShapes(this);
            ChartObjectsCollection = new StandInChartObjects(this);
            PageSetup = new StandInPageSetup(workbook.Application);
            _rangeIndexer = new RangeIndexer((c1, c2) => get_Range(c1, c2));
        }

        internal object Sync => Workbook.Application.Sync;

        // ------------------------------------------------------------ identity

        public StandInApplication Application => Workbook.Application;
        public StandInWorkbook Workbook { get; }

        /// <summary>Sheet name; unique in the workbook (case-insensitive), 1-31 characters, none of []:*?/\.</summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(new[] { '[', ']', ':', '*', '?', '/', '\\' }) >= 0)
                    throw ExcelErrors.Com($"Invalid sheet name '{value}'");
                if (Workbook.SheetList.Any(s => s != this && string.Equals(s.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw ExcelErrors.Com($"A sheet named '{value}' already exists");
                _name = value;
            }
        }

        /// <summary>1-based position in the workbook.</summary>
        public int Index => Workbook.SheetList.IndexOf(this) + 1;

        public bool IsDeleted { get; private set; }

        public void Activate()
        {
            Workbook.Activate();
            Workbook.ActiveSheetObject = this;
        }

        /// <summary>Removes the sheet from its workbook (Excel refuses to delete the last one).</summary>
        public dynamic Delete()
        {
            Workbook.RemoveSheet(this);
            IsDeleted = true;
            return true;
        }

        public override string ToString() => Name;

        // ------------------------------------------------------------ ranges

        public Excel.Range Cells => new StandInRange(this, RangeKind.Cells, new Area(1, 1, Area.MaxRows, Area.MaxColumns));
        public Excel.Range Columns => new StandInRange(this, RangeKind.Columns, new Area(1, 1, Area.MaxRows, Area.MaxColumns));
        public Excel.Range Rows => new StandInRange(this, RangeKind.Rows, new Area(1, 1, Area.MaxRows, Area.MaxColumns));

        /// <summary>Range["A1"], Range["A1", "C3"], Range[cell1, cell2] (the COM indexed property).</summary>
        public RangeIndexer Range => _rangeIndexer;
        private readonly RangeIndexer _rangeIndexer;

        public Excel.Range get_Range(object Cell1, object Cell2 = null)
        {
            List<Area> first = AreasOf(Cell1);
            if (Args.IsMissing(Cell2)) return new StandInRange(this, RangeKind.Cells, first.ToArray());
            List<Area> second = AreasOf(Cell2);
            return new StandInRange(this, RangeKind.Cells, Area.Union(first[0], second[0]));
        }

        private List<Area> AreasOf(object cell)
        {
            switch (cell)
            {
                case string s: return A1.ParseAreas(s);
                case StandInRange r: return r.Areas.ToList();
                case null: throw ExcelErrors.Com("Range needs a cell");
                default: throw ExcelErrors.Com($"Not a range reference: {cell}");
            }
        }

        /// <summary>The bounding box of the non-empty cells (values or formulas); A1 on an empty sheet.</summary>
        public Excel.Range UsedRange
        {
            get
            {
                lock (Sync)
                {
                    int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                    foreach (KeyValuePair<long, Cell> kv in _cells)
                    {
                        if (kv.Value.Value == null && kv.Value.Formula == null) continue;
                        FromCellKey(kv.Key, out int r, out int c);
                        if (r < r1) r1 = r;
                        if (r > r2) r2 = r;
                        if (c < c1) c1 = c;
                        if (c > c2) c2 = c;
                    }
                    if (r2 == 0) return new StandInRange(this, RangeKind.Cells, new Area(1, 1, 1, 1));
                    return new StandInRange(this, RangeKind.Cells, new Area(r1, c1, r2, c2));
                }
            }
        }

        // ------------------------------------------------------------ other sheet members

        public Excel.AutoFilter AutoFilter { get; set; }
        public Excel.PageSetup PageSetup { get; }
        public Excel.Shapes Shapes { get; }
        public StandInShapes ShapeList => (StandInShapes)Shapes;

        internal StandInChartObjects ChartObjectsCollection { get; }

        /// <summary>ChartObjects() gives the collection, ChartObjects(i) the i-th (1-based), ChartObjects("name") by name.</summary>
        public dynamic ChartObjects(object Index = null)
        {
            if (Args.IsMissing(Index)) return ChartObjectsCollection;
            return ChartObjectsCollection.Item(Index);
        }

        /// <summary>Window.DisplayGridlines as last set while this sheet was active.</summary>
        public bool DisplayGridlines { get; set; } = true;

        /// <summary>Hyperlinks added on this sheet, in order.</summary>
        public List<StandInHyperlink> HyperlinkList { get; } = new List<StandInHyperlink>();

        /// <summary>Areas passed to Range.Group, in order.</summary>
        public List<Area> Groups { get; } = new List<Area>();

        /// <summary>The merged areas.</summary>
        public IReadOnlyList<Area> MergedAreas { get { lock (Sync) return _merges.ToList(); } }

        /// <summary>Selected range (Range.Select) and the active cell within it.</summary>
        public StandInRange Selection { get; internal set; }
        public int ActiveRow { get; internal set; } = 1;
        public int ActiveColumn { get; internal set; } = 1;

        /// <summary>Number of calls to Range.Select on this sheet.</summary>
        public int SelectCount { get; internal set; }

        internal StandInVstoWorksheet VstoHost => _vsto ?? (_vsto = new StandInVstoWorksheet(this));

        // ------------------------------------------------------------ cell storage

        internal static long CellKey(int row, int col) => ((long)row << 15) | (long)col;

        internal static void FromCellKey(long key, out int row, out int col)
        {
            row = (int)(key >> 15);
            col = (int)(key & 0x7FFF);
        }

        internal object GetValue(int row, int col)
        {
            lock (Sync) return _cells.TryGetValue(CellKey(row, col), out Cell cell) ? cell.Value : null;
        }

        internal string GetFormula(int row, int col)
        {
            lock (Sync)
            {
                if (!_cells.TryGetValue(CellKey(row, col), out Cell cell)) return "";
                return cell.Formula ?? CellValues.AsFormulaText(cell.Value);
            }
        }

        internal bool HasFormula(int row, int col)
        {
            lock (Sync) return _cells.TryGetValue(CellKey(row, col), out Cell cell) && cell.Formula != null;
        }

        /// <summary>Writes a constant (already normalized); a formula on the cell goes.</summary>
        internal void SetValue(int row, int col, object normalized)
        {
            lock (Sync)
            {
                long key = CellKey(row, col);
                if (_cells.TryGetValue(key, out Cell cell))
                {
                    cell.Value = normalized;
                    cell.Formula = null;
                    if (cell.IsEmpty) _cells.Remove(key);
                }
                else if (normalized != null)
                {
                    _cells[key] = new Cell { Value = normalized };
                }
            }
        }

        /// <summary>Formula text starting with '=' is kept as a formula (its value is not computed: Value2 gives null); other text is a constant.</summary>
        internal void SetFormula(int row, int col, object formula)
        {
            string text = formula as string;
            if (text == null || !text.StartsWith("=", StringComparison.Ordinal) || text.Length == 1)
            {
                SetValue(row, col, text != null ? CellValues.ParseConstant(text) : CellValues.Normalize(formula));
                return;
            }
            lock (Sync)
            {
                long key = CellKey(row, col);
                if (!_cells.TryGetValue(key, out Cell cell)) _cells[key] = cell = new Cell();
                cell.Formula = text;
                cell.Value = null;
            }
        }

        internal StandInComment GetComment(int row, int col)
        {
            lock (Sync) return _cells.TryGetValue(CellKey(row, col), out Cell cell) ? cell.Comment : null;
        }

        internal StandInComment AddComment(int row, int col, string text)
        {
            lock (Sync)
            {
                long key = CellKey(row, col);
                if (!_cells.TryGetValue(key, out Cell cell)) _cells[key] = cell = new Cell();
                if (cell.Comment != null) throw ExcelErrors.Com("AddComment method of Range class failed: the cell has a comment");
                cell.Comment = new StandInComment(text);
                return cell.Comment;
            }
        }

        /// <summary>Empties values and formulas in the area (comments and formats stay).</summary>
        internal void ClearContents(Area area)
        {
            lock (Sync)
            {
                foreach (long key in KeysIn(area))
                {
                    Cell cell = _cells[key];
                    cell.Value = null;
                    cell.Formula = null;
                    if (cell.IsEmpty) _cells.Remove(key);
                }
            }
        }

        /// <summary>Empties everything in the area: values, formulas, comments, formats.</summary>
        internal void ClearAll(Area area)
        {
            lock (Sync)
            {
                foreach (long key in KeysIn(area)) _cells.Remove(key);
                _formats.Clear(area);
            }
        }

        private List<long> KeysIn(Area area)
        {
            var keys = new List<long>();
            if (area.CellCount <= _cells.Count)
            {
                for (int r = area.Row1; r <= area.Row2; r++)
                    for (int c = area.Col1; c <= area.Col2; c++)
                    {
                        long k = CellKey(r, c);
                        if (_cells.ContainsKey(k)) keys.Add(k);
                    }
            }
            else
            {
                foreach (long k in _cells.Keys)
                {
                    FromCellKey(k, out int r, out int c);
                    if (area.Contains(r, c)) keys.Add(k);
                }
            }
            return keys;
        }

        /// <summary>Cells in the area that hold a constant: (row, col, value). Formula cells have no computed value.</summary>
        internal List<Tuple<int, int, object>> ValuesIn(Area area)
        {
            lock (Sync)
            {
                var list = new List<Tuple<int, int, object>>();
                foreach (long k in KeysIn(area))
                {
                    Cell cell = _cells[k];
                    if (cell.Value == null) continue;
                    FromCellKey(k, out int r, out int c);
                    list.Add(Tuple.Create(r, c, cell.Value));
                }
                return list;
            }
        }

        // ------------------------------------------------------------ merges

        internal void Merge(Area area)
        {
            if (area.IsSingleCell) return;
            lock (Sync)
            {
                _merges.RemoveAll(m => m.Intersects(area));
                _merges.Add(area);
                // Excel keeps only the upper-left value of a merged area.
                foreach (long key in KeysIn(area))
                {
                    FromCellKey(key, out int r, out int c);
                    if (r == area.Row1 && c == area.Col1) continue;
                    Cell cell = _cells[key];
                    cell.Value = null;
                    cell.Formula = null;
                    if (cell.IsEmpty) _cells.Remove(key);
                }
            }
        }

        internal void UnMerge(Area area)
        {
            lock (Sync) _merges.RemoveAll(m => m.Intersects(area));
        }

        internal Area? MergeAreaOf(int row, int col)
        {
            lock (Sync)
            {
                foreach (Area m in _merges)
                    if (m.Contains(row, col)) return m;
                return null;
            }
        }

        internal bool HasMerges { get { lock (Sync) return _merges.Count > 0; } }

        // ------------------------------------------------------------ formats

        internal void SetFormat(string key, Area area, object value)
        {
            lock (Sync) _formats.Set(key, area, value);
        }

        internal object GetFormat(string key, int row, int col)
        {
            lock (Sync)
            {
                bool hasDirect = _formats.TryGet(key, row, col, out object direct, out long directSeq) && direct != FormatStore.Cleared;
                if (key == FormatDefaults.Style) return hasDirect ? direct : Workbook.StyleCollection.Normal;
                _formats.TryGet(FormatDefaults.Style, row, col, out object styleValue, out long styleSeq);
                var style = styleValue as StandInStyle;
                if (FormatDefaults.IsStyleKey(key) && styleSeq > directSeq && style != null) return style.Bag.Get(key);
                if (hasDirect) return direct;
                return (style ?? Workbook.StyleCollection.Normal).Bag.Get(key);
            }
        }

        // ------------------------------------------------------------ sizes

        internal double ColumnWidth(int col)
        {
            lock (Sync) return _columnWidths.TryGetValue(col, out double w) ? w : StandardColumnWidth;
        }

        internal void SetColumnWidth(int col, double width)
        {
            lock (Sync)
            {
                if (width < 0 || width > 255) throw ExcelErrors.Com($"Unable to set the ColumnWidth property: {width}");
                _columnWidths[col] = width;
            }
        }

        internal double RowHeight(int row)
        {
            lock (Sync) return _rowHeights.TryGetValue(row, out double h) ? h : StandardRowHeight;
        }

        internal bool HasCustomRowHeight(int row)
        {
            lock (Sync) return _rowHeights.ContainsKey(row);
        }

        internal void SetRowHeight(int row, double height)
        {
            lock (Sync)
            {
                if (height < 0 || height > 409) throw ExcelErrors.Com($"Unable to set the RowHeight property: {height}");
                _rowHeights[row] = height;
            }
        }

        internal void ResetRowHeights(int row1, int row2)
        {
            lock (Sync)
            {
                foreach (int r in _rowHeights.Keys.Where(r => r >= row1 && r <= row2).ToList()) _rowHeights.Remove(r);
            }
        }

        /// <summary>Column width in characters converted to points (8.43 → 48).</summary>
        internal static double WidthToPoints(double chars) => chars <= 0 ? 0 : (Math.Round(chars * 7) + 5) * 0.75;

        /// <summary>Distance in points from the sheet's left edge to the left of <paramref name="col"/>.</summary>
        internal double LeftOf(int col)
        {
            lock (Sync)
            {
                double left = (col - 1) * WidthToPoints(StandardColumnWidth);
                foreach (KeyValuePair<int, double> kv in _columnWidths)
                    if (kv.Key < col) left += WidthToPoints(kv.Value) - WidthToPoints(StandardColumnWidth);
                return left;
            }
        }

        internal double TopOf(int row)
        {
            lock (Sync)
            {
                double top = (row - 1) * StandardRowHeight;
                foreach (KeyValuePair<int, double> kv in _rowHeights)
                    if (kv.Key < row) top += kv.Value - StandardRowHeight;
                return top;
            }
        }

        /// <summary>Widest display length per column among the non-empty cells of columns col1..col2.</summary>
        internal Dictionary<int, int> LongestByColumn(int col1, int col2)
        {
            lock (Sync)
            {
                var max = new Dictionary<int, int>();
                foreach (KeyValuePair<long, Cell> kv in _cells)
                {
                    FromCellKey(kv.Key, out int r, out int c);
                    if (c < col1 || c > col2) continue;
                    int len = CellValues.DisplayLength(kv.Value.Value ?? kv.Value.Formula);
                    max[c] = max.TryGetValue(c, out int m) ? Math.Max(m, len) : len;
                }
                return max;
            }
        }
    }
}
