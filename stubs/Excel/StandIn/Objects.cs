// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): comments, pictures, hyperlinks,
// page setup, window and autofilter of the in-memory workbooks that let the add-in run without Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using MsoTriState = Microsoft.Office.Core.MsoTriState;

namespace Office.StandIn
{
    // ---------------------------------------------------------------- comments

    /// <summary>A cell comment.</summary>
    public class StandInComment : Excel.Comment
    {
        private string _text;

        internal StandInComment(string text)
        {
            _text = text ?? "";
            Shape = new StandInShape("Comment", 108f, 59.25f);
        }

        /// <summary>
        /// With Text: replaces the comment's text (from Start, 1-based, when given: overwriting when Overwrite
        /// is true, inserting otherwise). Returns the whole text.
        /// </summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            if (!Args.IsMissing(Text))
            {
                string t = Convert.ToString(Text, CultureInfo.InvariantCulture) ?? "";
                if (Args.IsMissing(Start))
                {
                    _text = t;
                }
                else
                {
                    int at = Math.Max(0, Math.Min(_text.Length, Convert.ToInt32(Start, CultureInfo.InvariantCulture) - 1));
                    if (Args.ToBool(Overwrite))
                    {
                        string tail = at + t.Length < _text.Length ? _text.Substring(at + t.Length) : "";
                        _text = _text.Substring(0, at) + t + tail;
                    }
                    else _text = _text.Insert(at, t);
                }
            }
            return _text;
        }

        public Excel.Shape Shape { get; }

        public override string ToString() => _text;
    }

    // ---------------------------------------------------------------- shapes

    /// <summary>A shape: a picture from Shapes.AddPicture, or the box of a comment.</summary>
    public class StandInShape : Excel.Shape
    {
        internal StandInShape(string name, float width, float height)
        {
            Name = name;
            Width = width;
            Height = height;
            TextFrame = new StandInTextFrame();
        }

        public string Name { get; set; }
        public string Filename { get; internal set; }
        public MsoTriState LinkToFile { get; internal set; }
        public MsoTriState SaveWithDocument { get; internal set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public Excel.TextFrame TextFrame { get; }
    }

    public class StandInTextFrame : Excel.TextFrame
    {
        private readonly StandInFont _font = new StandInFont();

        public bool AutoSize { get; set; }

        /// <summary>The characters' font (one font for the whole text here).</summary>
        public Excel.Characters Characters(object Start = null, object Length = null) => new StandInCharacters(_font);
    }

    public class StandInCharacters : Excel.Characters
    {
        internal StandInCharacters(Excel.Font font)
        {
            Font = font;
        }

        public Excel.Font Font { get; }
    }

    /// <summary>Worksheet.Shapes: pictures added to the sheet.</summary>
    public class StandInShapes : Excel.Shapes, IEnumerable
    {
        private readonly StandInWorksheet _sheet;
        private readonly List<StandInShape> _shapes = new List<StandInShape>();
        private int _next;

        internal StandInShapes(StandInWorksheet sheet)
        {
            _sheet = sheet;
        }

        public int Count { get { lock (_shapes) return _shapes.Count; } }

        /// <summary>1-based index or name.</summary>
        public StandInShape Item(object Index)
        {
            lock (_shapes)
            {
                if (Args.TryInt(Index, out int i))
                {
                    if (i < 1 || i > _shapes.Count) throw ExcelErrors.Com($"No shape #{i}");
                    return _shapes[i - 1];
                }
                return _shapes.FirstOrDefault(s => s.Name == Convert.ToString(Index)) ?? throw ExcelErrors.Com($"No shape '{Index}'");
            }
        }

        /// <summary>Adds a picture (the file is not read; Width/Height of -1 are kept as 100).</summary>
        public Excel.Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            // Excel keeps the picture file's own width or height where -1 is given, and fails when
            // the file cannot be read. This stub reads no file at all.
            if (string.IsNullOrEmpty(Filename)) throw ExcelErrors.Com("AddPicture needs a file name");
            lock (_shapes)
            {
                var shape = new StandInShape("Picture " + (++_next), Width < 0 ? 100f : Width, Height < 0 ? 100f : Height)
                {
                    Filename = Filename,
                    LinkToFile = LinkToFile,
                    SaveWithDocument = SaveWithDocument,
                    Left = Left,
                    Top = Top,
                };
                _shapes.Add(shape);
                return shape;
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (_shapes) return _shapes.ToArray().GetEnumerator();
        }
    }

    // ---------------------------------------------------------------- hyperlinks

    public class StandInHyperlink
    {
        internal StandInHyperlink(StandInRange anchor, string address, string subAddress, string screenTip, string textToDisplay)
        {
            Range = anchor;
            Address = address;
            SubAddress = subAddress;
            ScreenTip = screenTip;
            TextToDisplay = textToDisplay;
        }

        public StandInRange Range { get; }
        public string Address { get; set; }
        public string SubAddress { get; set; }
        public string ScreenTip { get; set; }
        public string TextToDisplay { get; set; }
    }

    /// <summary>Range.Hyperlinks: adds to, and lists, the sheet's hyperlinks that touch the range.</summary>
    public class StandInHyperlinks : Excel.Hyperlinks, IEnumerable
    {
        private readonly StandInRange _range;

        internal StandInHyperlinks(StandInRange range)
        {
            _range = range;
        }

        private List<StandInHyperlink> Touching()
        {
            lock (_range.Worksheet.Sync)
                return _range.Worksheet.HyperlinkList.Where(h => h.Range.Areas.Any(a => _range.Areas.Any(b => a.Intersects(b)))).ToList();
        }

        public int Count => Touching().Count;

        public IEnumerator GetEnumerator() => Touching().GetEnumerator();

        /// <summary>
        /// Links Anchor (a Range) to Address. TextToDisplay, when given, becomes the cell's value; an empty
        /// cell shows the address. A link already on the same cell is replaced.
        /// </summary>
        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            // Only a Range is accepted as the anchor here; Excel also takes a Shape as the anchor
            // of a hyperlink.
            var anchor = Anchor as StandInRange ?? throw ExcelErrors.Com("Hyperlinks.Add needs a Range anchor");
            string text = Args.IsMissing(TextToDisplay) ? null : Convert.ToString(TextToDisplay, CultureInfo.InvariantCulture);
            var link = new StandInHyperlink(anchor, Address,
                Args.IsMissing(SubAddress) ? null : Convert.ToString(SubAddress, CultureInfo.InvariantCulture),
                Args.IsMissing(ScreenTip) ? null : Convert.ToString(ScreenTip, CultureInfo.InvariantCulture), text);
            StandInWorksheet sheet = anchor.Worksheet;
            lock (sheet.Sync)
            {
                sheet.HyperlinkList.RemoveAll(h => h.Range.First.Row1 == anchor.First.Row1 && h.Range.First.Col1 == anchor.First.Col1);
                sheet.HyperlinkList.Add(link);
            }
            if (text != null) anchor.Value2 = text;
            else if (sheet.GetValue(anchor.First.Row1, anchor.First.Col1) == null) anchor.Value2 = Address;
            return link;
        }
    }

    // ---------------------------------------------------------------- sheet/application odds and ends

    public class StandInPageSetup : Excel.PageSetup
    {
        internal StandInPageSetup(StandInApplication application)
        {
            Application = application;
        }

        public Excel.Application Application { get; }
    }

    /// <summary>Application.ActiveWindow: gridlines are kept on the active sheet (StandInWorksheet.DisplayGridlines).</summary>
    public class StandInWindow : Excel.Window
    {
        private readonly StandInApplication _app;

        internal StandInWindow(StandInApplication app)
        {
            _app = app;
        }

        public bool DisplayGridlines
        {
            get => _app.ActiveSheetObject?.DisplayGridlines ?? true;
            set
            {
                StandInWorksheet sheet = _app.ActiveSheetObject ?? throw ExcelErrors.Com("No active sheet");
                sheet.DisplayGridlines = value;
            }
        }
    }

    /// <summary>An autofilter (none by default: set StandInWorksheet.AutoFilter to one to have it).</summary>
    public class StandInAutoFilter : Excel.AutoFilter
    {
        public int ShowAllDataCount { get; private set; }

        /// <summary>
        /// This only counts the calls and shows no hidden rows. In Excel, ShowAllData makes visible
        /// every row that the filter hid.
        /// </summary>
        public void ShowAllData() => ShowAllDataCount++;
    }
}
