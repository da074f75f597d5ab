// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): A1 addresses and cell rectangles
// for the in-memory workbooks that let the add-in run without Excel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Office.StandIn
{
    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    public struct Area : IEquatable<Area>
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        public readonly int Row1, Col1, Row2, Col2;

        public Area(int row1, int col1, int row2, int col2)
        {
            if (row1 < 1 || col1 < 1 || row2 < 1 || col2 < 1 || row1 > MaxRows || row2 > MaxRows || col1 > MaxColumns || col2 > MaxColumns)
                throw ExcelErrors.Com($"Cell reference out of the sheet: R{row1}C{col1}:R{row2}C{col2}");
            Row1 = Math.Min(row1, row2);
            Row2 = Math.Max(row1, row2);
            Col1 = Math.Min(col1, col2);
            Col2 = Math.Max(col1, col2);
        }

        public int RowCount => Row2 - Row1 + 1;
        public int ColumnCount => Col2 - Col1 + 1;
        public long CellCount => (long)RowCount * ColumnCount;
        public bool IsSingleCell => Row1 == Row2 && Col1 == Col2;
        public bool IsEntireColumns => Row1 == 1 && Row2 == MaxRows;
        public bool IsEntireRows => Col1 == 1 && Col2 == MaxColumns;

        public bool Contains(int row, int col) => row >= Row1 && row <= Row2 && col >= Col1 && col <= Col2;
        public bool Contains(Area other) => other.Row1 >= Row1 && other.Row2 <= Row2 && other.Col1 >= Col1 && other.Col2 <= Col2;
        public bool Intersects(Area o) => o.Row1 <= Row2 && o.Row2 >= Row1 && o.Col1 <= Col2 && o.Col2 >= Col1;

        public static Area Union(Area a, Area b) =>
            new Area(Math.Min(a.Row1, b.Row1), Math.Min(a.Col1, b.Col1), Math.Max(a.Row2, b.Row2), Math.Max(a.Col2, b.Col2));

        /// <summary>"$A$1" or "$A$1:$C$3", as Range.Address gives it.</summary>
        public string ToAbsoluteAddress()
        {
            if (IsEntireColumns && !IsEntireRows)
                return "$" + A1.ColumnName(Col1) + ":$" + A1.ColumnName(Col2);
            if (IsEntireRows && !IsEntireColumns)
                return "$" + Row1 + ":$" + Row2;
            // When the area is both entire rows and entire columns, as the whole sheet is, neither
            // branch above applies, so it comes out here as "$A$1:$XFD$1048576", while Excel's
            // Range.Address gives "$1:$1048576" for the whole sheet.
            string first = "$" + A1.ColumnName(Col1) + "$" + Row1;
            return IsSingleCell ? first : first + ":$" + A1.ColumnName(Col2) + "$" + Row2;
        }

        /// <summary>"A1" or "A1:C3".</summary>
        public override string ToString()
        {
            string first = A1.ColumnName(Col1) + Row1;
            return IsSingleCell ? first : first + ":" + A1.ColumnName(Col2) + Row2;
        }

        public bool Equals(Area o) => Row1 == o.Row1 && Col1 == o.Col1 && Row2 == o.Row2 && Col2 == o.Col2;
        public override bool Equals(object obj) => obj is Area a && Equals(a);
        public override int GetHashCode() => ((Row1 * 31 + Col1) * 31 + Row2) * 31 + Col2;
    }

    /// <summary>A1 notation: column letters both ways and address parsing.</summary>
    public static class A1
    {
        /// <summary>1 → "A", 26 → "Z", 27 → "AA", 16384 → "XFD".</summary>
        public static string ColumnName(int column)
        {
            if (column < 1) throw new ArgumentOutOfRangeException(nameof(column));
            var sb = new StringBuilder();
            while (column > 0)
            {
                int m = (column - 1) % 26;
                sb.Insert(0, (char)('A' + m));
                column = (column - m - 1) / 26;
            }
            return sb.ToString();
        }

        /// <summary>"A" → 1, "z" → 26, "AA" → 27, "$C" → 3.</summary>
        public static int ColumnNumber(string letters)
        {
            if (letters == null) throw new ArgumentNullException(nameof(letters));
            string s = letters.Trim().TrimStart('$');
            if (s.Length == 0 || s.Length > 3) throw ExcelErrors.Com($"Not a column: '{letters}'");
            int n = 0;
            foreach (char ch in s)
            {
                char u = char.ToUpperInvariant(ch);
                if (u < 'A' || u > 'Z') throw ExcelErrors.Com($"Not a column: '{letters}'");
                n = n * 26 + (u - 'A' + 1);
            }
            if (n > Area.MaxColumns) throw ExcelErrors.Com($"Not a column: '{letters}'");
            return n;
        }

        /// <summary>
        /// Parses "A1", "$B$2", "B2:D5", "A:C", "3:5", "Sheet1!A1", and multi-area "A1:B1,A3:B3" (',' or ';').
        /// </summary>
        public static List<Area> ParseAreas(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) throw ExcelErrors.Com("Empty range address");
            var areas = new List<Area>();
            foreach (string rawPart in address.Split(',', ';'))
            {
                string part = rawPart.Trim();
                if (part.Length == 0) continue;
                int bang = part.LastIndexOf('!');
                // The sheet name before '!' is discarded, so the returned areas carry no sheet at
                // all, while Excel ties such an address to the sheet it names.
                if (bang >= 0) part = part.Substring(bang + 1);
                areas.Add(ParseArea(part, address));
            }
            if (areas.Count == 0) throw ExcelErrors.Com($"Bad range address '{address}'");
            return areas;
        }

        /// <summary>One area: "A1", "A1:C3", "A:C", "3:5".</summary>
        public static Area ParseArea(string part, string whole = null)
        {
            string[] ends = part.Split(':');
            if (ends.Length == 1)
            {
                if (!TryParseCell(ends[0], out int r, out int c)) throw ExcelErrors.Com($"Bad range address '{whole ?? part}'");
                return new Area(r, c, r, c);
            }
            if (ends.Length != 2) throw ExcelErrors.Com($"Bad range address '{whole ?? part}'");
            if (TryParseCell(ends[0], out int r1, out int c1) && TryParseCell(ends[1], out int r2, out int c2))
                return new Area(r1, c1, r2, c2);
            if (TryParseColumn(ends[0], out c1) && TryParseColumn(ends[1], out c2))
                return new Area(1, c1, Area.MaxRows, c2);
            if (TryParseRow(ends[0], out r1) && TryParseRow(ends[1], out r2))
                return new Area(r1, 1, r2, Area.MaxColumns);
            throw ExcelErrors.Com($"Bad range address '{whole ?? part}'");
        }

        public static bool TryParseCell(string s, out int row, out int col)
        {
            row = col = 0;
            s = s.Trim();
            int i = 0;
            if (i < s.Length && s[i] == '$') i++;
            int start = i;
            while (i < s.Length && char.IsLetter(s[i])) i++;
            if (i == start || i - start > 3) return false;
            string letters = s.Substring(start, i - start);
            if (i < s.Length && s[i] == '$') i++;
            string digits = s.Substring(i);
            if (digits.Length == 0 || !int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out row)) return false;
            foreach (char ch in letters)
            {
                char u = char.ToUpperInvariant(ch);
                if (u < 'A' || u > 'Z') return false;
                col = col * 26 + (u - 'A' + 1);
            }
            return row >= 1 && row <= Area.MaxRows && col >= 1 && col <= Area.MaxColumns;
        }

        public static bool TryParseColumn(string s, out int col)
        {
            col = 0;
            s = s.Trim().TrimStart('$');
            if (s.Length == 0 || s.Length > 3) return false;
            foreach (char ch in s)
            {
                char u = char.ToUpperInvariant(ch);
                if (u < 'A' || u > 'Z') return false;
                col = col * 26 + (u - 'A' + 1);
            }
            return col <= Area.MaxColumns;
        }

        public static bool TryParseRow(string s, out int row)
        {
            s = s.Trim().TrimStart('$');
            return int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out row) && row >= 1 && row <= Area.MaxRows;
        }
    }

    /// <summary>Errors as Excel raises them through COM.</summary>
    internal static class ExcelErrors
    {
        /// <summary>0x800A03EC, the HRESULT of most failing Excel calls.</summary>
        public const int NameNotFound = unchecked((int)0x800A03EC);

        public static COMException Com(string message) => new COMException(message, NameNotFound);
    }
}
