// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): fonts, fills, borders and named
// styles of the in-memory workbooks that let the add-in run without Excel. Formatting members hold what
// is set; on cells they are kept per cell area, so a cell read back gives what was set on any range
// that covers it (or the style applied later).
using System;
using System.Collections;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Office.StandIn
{
    /// <summary>Where a formatting object reads and writes its properties (a plain bag, or cells).</summary>
    internal interface IPropertyStore
    {
        object Get(string key);
        void Set(string key, object value);
    }

    /// <summary>Excel's defaults for a fresh cell / the Normal style.</summary>
    internal static class FormatDefaults
    {
        public const string Style = "Style";

        /// <summary>
        /// These defaults are fixed here. In Excel, the formatting of a fresh cell comes from the
        /// workbook's Normal style, and that style's font follows the workbook's theme.
        /// </summary>
        public static object Of(string key)
        {
            switch (key)
            {
                case "Font.Name": return "Calibri";
                case "Font.Size": return 11.0;
                case "Font.Bold": return false;
                case "Font.Color": return 0.0;
                case "Font.Underline": return -4142; // xlUnderlineStyleNone
                case "Interior.Color": return 16777215.0; // white
                case "NumberFormat": return "General";
                case "HorizontalAlignment": return 1; // xlGeneral
                case "VerticalAlignment": return -4107; // xlBottom
                case "WrapText": return false;
            }
            if (key.StartsWith("Border.", StringComparison.Ordinal))
            {
                if (key.EndsWith(".LineStyle", StringComparison.Ordinal)) return -4142; // xlLineStyleNone
                if (key.EndsWith(".Weight", StringComparison.Ordinal)) return 2; // xlThin
                if (key.EndsWith(".Color", StringComparison.Ordinal)) return 0.0;
            }
            return null;
        }

        /// <summary>Keys a named style governs (a style applied after direct formatting replaces it).</summary>
        public static bool IsStyleKey(string key) =>
            key.StartsWith("Font.", StringComparison.Ordinal) || key.StartsWith("Interior.", StringComparison.Ordinal) ||
            key.StartsWith("Border.", StringComparison.Ordinal) || key == "NumberFormat" || key == "HorizontalAlignment" ||
            key == "VerticalAlignment" || key == "WrapText";
    }

    /// <summary>A plain property bag with Excel's defaults.</summary>
    internal sealed class PropertyBag : IPropertyStore
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object Get(string key)
        {
            lock (_values) return _values.TryGetValue(key, out object v) ? v : FormatDefaults.Of(key);
        }

        public bool TryGetSet(string key, out object value)
        {
            lock (_values) return _values.TryGetValue(key, out value);
        }

        public void Set(string key, object value)
        {
            lock (_values) _values[key] = value;
        }
    }

    public class StandInFont : Excel.Font
    {
        private readonly IPropertyStore _store;
        internal StandInFont(IPropertyStore store) { _store = store; }
        internal StandInFont() : this(new PropertyBag()) { }

        public dynamic Bold { get => _store.Get("Font.Bold"); set => _store.Set("Font.Bold", (object)value); }
        public dynamic Color { get => _store.Get("Font.Color"); set => _store.Set("Font.Color", (object)value); }
        public dynamic Name { get => _store.Get("Font.Name"); set => _store.Set("Font.Name", (object)value); }
        public dynamic Size { get => _store.Get("Font.Size"); set => _store.Set("Font.Size", (object)value); }
        public dynamic Underline { get => _store.Get("Font.Underline"); set => _store.Set("Font.Underline", (object)value); }
    }

    public class StandInInterior : Excel.Interior
    {
        private readonly IPropertyStore _store;
        internal StandInInterior(IPropertyStore store) { _store = store; }

        public dynamic Color { get => _store.Get("Interior.Color"); set => _store.Set("Interior.Color", (object)value); }
    }

    public class StandInBorder : Excel.Border
    {
        private readonly IPropertyStore _store;
        private readonly string _prefix;
        internal StandInBorder(IPropertyStore store, string prefix) { _store = store; _prefix = prefix; }
        internal StandInBorder() : this(new PropertyBag(), "Border.0.") { }

        public dynamic Color { get => _store.Get(_prefix + "Color"); set => _store.Set(_prefix + "Color", (object)value); }
        public dynamic LineStyle { get => _store.Get(_prefix + "LineStyle"); set => _store.Set(_prefix + "LineStyle", (object)value); }
        public dynamic Weight { get => _store.Get(_prefix + "Weight"); set => _store.Set(_prefix + "Weight", (object)value); }
    }

    public class StandInBorders : Excel.Borders
    {
        private readonly IPropertyStore _store;
        internal StandInBorders(IPropertyStore store) { _store = store; }

        public Excel.Border this[Excel.XlBordersIndex Index] => new StandInBorder(_store, "Border." + (int)Index + ".");
    }

    /// <summary>A named style of a workbook.</summary>
    public class StandInStyle : Excel.Style
    {
        internal readonly PropertyBag Bag = new PropertyBag();

        internal StandInStyle(string name, bool builtIn)
        {
            Name = name;
            BuiltIn = builtIn;
        }

        public string Name { get; }
        public bool BuiltIn { get; }
        public Excel.Font Font => new StandInFont(Bag);
        public Excel.Interior Interior => new StandInInterior(Bag);
        public dynamic HorizontalAlignment { get => Bag.Get("HorizontalAlignment"); set => Bag.Set("HorizontalAlignment", (object)value); }
        public dynamic VerticalAlignment { get => Bag.Get("VerticalAlignment"); set => Bag.Set("VerticalAlignment", (object)value); }
        public dynamic NumberFormat { get => Bag.Get("NumberFormat"); set => Bag.Set("NumberFormat", (object)value); }
        public dynamic WrapText { get => Bag.Get("WrapText"); set => Bag.Set("WrapText", (object)value); }

        public override string ToString() => Name;
    }

    /// <summary>Workbook.Styles: starts with the built-in "Normal".</summary>
    public class StandInStyles : Excel.Styles
    {
        private readonly List<StandInStyle> _styles = new List<StandInStyle>();

        internal StandInStyles()
        {
            _styles.Add(new StandInStyle("Normal", true));
        }

        public int Count { get { lock (_styles) return _styles.Count; } }

        /// <summary>By name or 1-based index.</summary>
        public StandInStyle this[object Index]
        {
            get
            {
                lock (_styles)
                {
                    if (Args.TryInt(Index, out int i))
                    {
                        if (i < 1 || i > _styles.Count) throw ExcelErrors.Com($"No style #{i}");
                        return _styles[i - 1];
                    }
                    StandInStyle s = Find(Convert.ToString(Index));
                    if (s == null) throw ExcelErrors.Com($"No style '{Index}'");
                    return s;
                }
            }
        }

        Excel.Style Excel.Styles.this[object Index] => this[Index];

        internal StandInStyle Find(string name)
        {
            lock (_styles) return _styles.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal StandInStyle Normal => _styles[0];

        /// <summary>
        /// BasedOn is not used: the new style starts from the fixed defaults of FormatDefaults,
        /// while Excel bases a new style on the formatting of the BasedOn cell, or on Normal when
        /// BasedOn is left out.
        /// </summary>
        public Excel.Style Add(string Name, object BasedOn = null)
        {
            if (string.IsNullOrEmpty(Name)) throw ExcelErrors.Com("A style needs a name");
            lock (_styles)
            {
                if (Find(Name) != null) throw ExcelErrors.Com($"Add method of Styles class failed: '{Name}' exists");
                var style = new StandInStyle(Name, false);
                _styles.Add(style);
                return style;
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (_styles) return _styles.ToArray().GetEnumerator();
        }
    }
}
