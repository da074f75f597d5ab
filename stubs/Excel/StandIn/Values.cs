// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): how cell values and optional COM
// arguments are normalized in the in-memory workbooks that let the add-in run without Excel.
using System;
using System.Globalization;
using System.Reflection;

namespace Office.StandIn
{
    internal static class Args
    {
        /// <summary>True for an optional COM argument that was left out (null or Type.Missing).</summary>
        public static bool IsMissing(object o) => o == null || o is Missing;

        public static bool TryInt(object o, out int value)
        {
            value = 0;
            switch (o)
            {
                case int i: value = i; return true;
                case short s: value = s; return true;
                case long l when l >= int.MinValue && l <= int.MaxValue: value = (int)l; return true;
                case byte b: value = b; return true;
                case double d when d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue: value = (int)d; return true;
                case float f when f == Math.Floor(f): value = (int)f; return true;
                case decimal m when m == Math.Floor(m): value = (int)m; return true;
                case Enum e: value = Convert.ToInt32(e, CultureInfo.InvariantCulture); return true;
                default: return false;
            }
        }

        public static bool ToBool(object o)
        {
            if (IsMissing(o)) return false;
            if (o is bool b) return b;
            if (o is string s) return bool.TryParse(s, out bool r) && r;
            return Convert.ToDouble(o, CultureInfo.InvariantCulture) != 0;
        }
    }

    internal static class CellValues
    {
        /// <summary>
        /// What a cell keeps when a value is written, as Excel does: numbers become double, an empty string
        /// empties the cell, DateTime/bool/string stay as they are.
        /// </summary>
        public static object Normalize(object value)
        {
            switch (value)
            {
                case null: return null;
                case Missing _: return null;
                case DBNull _: return null;
                case string s: return s.Length == 0 ? null : s;
                case char ch: return ch.ToString();
                case bool _: return value;
                case DateTime _: return value;
                case double _: return value;
                case Enum e: return Convert.ToDouble(e, CultureInfo.InvariantCulture);
                case int _:
                case long _:
                case short _:
                case byte _:
                case sbyte _:
                case uint _:
                case ulong _:
                case ushort _:
                case float _:
                case decimal _:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case TimeSpan ts: return ts.TotalDays;
                default: return value;
            }
        }

        /// <summary>Value2: dates come back as OLE automation doubles.</summary>
        public static object ForValue2(object stored) => stored is DateTime dt ? dt.ToOADate() : stored;

        /// <summary>Formula text of a constant cell, as Excel shows it ("" for an empty cell).</summary>
        public static string AsFormulaText(object stored)
        {
            switch (stored)
            {
                case null: return "";
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case bool b: return b ? "TRUE" : "FALSE";
                case DateTime dt: return dt.ToOADate().ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(stored, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A constant typed as a formula: numbers and TRUE/FALSE become values, the rest text.</summary>
        public static object ParseConstant(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            if (string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            return text;
        }

        /// <summary>Rough display width in characters, for AutoFit.</summary>
        public static int DisplayLength(object stored)
        {
            switch (stored)
            {
                case null: return 0;
                case double d: return d.ToString("G10", CultureInfo.InvariantCulture).Length;
                case DateTime _: return 10;
                case bool b: return b ? 4 : 5;
                default:
                    string s = Convert.ToString(stored, CultureInfo.InvariantCulture) ?? "";
                    int max = 0;
                    foreach (string line in s.Split('\n')) max = Math.Max(max, line.Length);
                    return max;
            }
        }
    }
}
